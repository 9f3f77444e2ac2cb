using System;
using UnityEngine;

public class Magnet : MonoBehaviour
{
	private Transform target;

	private void Awake()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		Invoke("Des", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + 2);
	}

	public void Des()
	{
		Destroy(base.gameObject);
	}

	private void Update()
	{
		base.transform.position = target.position;
	}

	private void OnParticleCollision(GameObject other)
	{
		if (other.CompareTag("CoinsP"))
		{
			ParticleSystem.Particle[] array = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(array);
			ParticleSystem.Particle[] array2 = array;
			foreach (ParticleSystem.Particle particle in array2)
			{
				UnityEngine.Object.Instantiate(Resources.Load("CoinsPA"), particle.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("DiamondP"))
		{
			ParticleSystem.Particle[] array3 = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(array3);
			ParticleSystem.Particle[] array2 = array3;
			foreach (ParticleSystem.Particle particle2 in array2)
			{
				UnityEngine.Object.Instantiate(Resources.Load("DiamondPA"), particle2.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("DoubleBulletP"))
		{
			ParticleSystem.Particle[] array4 = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(array4);
			ParticleSystem.Particle[] array2 = array4;
			foreach (ParticleSystem.Particle particle3 in array2)
			{
				UnityEngine.Object.Instantiate(Resources.Load("DoubleBulletPA"), particle3.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("TwoX"))
		{
			ParticleSystem.Particle[] array5 = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(array5);
			ParticleSystem.Particle[] array2 = array5;
			foreach (ParticleSystem.Particle particle4 in array2)
			{
				UnityEngine.Object.Instantiate(Resources.Load("TwoXA"), particle4.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("MagnetP"))
		{
			ParticleSystem.Particle[] array6 = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(array6);
			ParticleSystem.Particle[] array2 = array6;
			foreach (ParticleSystem.Particle particle5 in array2)
			{
				UnityEngine.Object.Instantiate(Resources.Load("MagnetA"), particle5.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("BoostP"))
		{
			ParticleSystem.Particle[] array7 = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(array7);
			ParticleSystem.Particle[] array2 = array7;
			foreach (ParticleSystem.Particle particle6 in array2)
			{
				UnityEngine.Object.Instantiate(Resources.Load("BoostA"), particle6.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
	}
}
