/*
 * Follows the object tagged Player every frame and destroys itself after a delay set by a saved
 * upgrade level. When particles from a pickup emitter with a recognised tag touch it, each live
 * particle is replaced by an instance of the matching prefab loaded from Resources, and the
 * emitter's object is destroyed.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
	/// <summary>
	/// Set once in Awake and read every frame by Update.
	/// </summary>
	private Transform target;

	private void Awake()
	{
		target = GameObject.FindGameObjectWithTag("Player").transform;
		// The lifetime in seconds is the stored upgrade level plus two, so level 3 gives 5
		// seconds, and a missing key reads as 0, giving 2 seconds. The string must match the
		// method name Des.
		Invoke("Des", PlayerPrefs.GetInt("CurrentMagnetPickupUpgrade") + 2);
	}

	public void Des()
	{
		Destroy(gameObject);
	}

	private void Update()
	{
		// Copying the player's position each frame makes the magnet's collision area travel with
		// the player.
		transform.position = target.position;
	}

	private void OnParticleCollision(GameObject other)
	{
		if (other.CompareTag("CoinsP"))
		{
			// The array is sized to the live particle count so GetParticles copies every particle
			// present at this moment.
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(particles);
			foreach (ParticleSystem.Particle particle in particles)
			{
				Instantiate(Resources.Load("CoinsPA"), particle.position, Quaternion.Euler(0f, 0f, 0f));
			}
			// Destroying the emitter stops the same particles from being converted again on a
			// later collision.
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("DiamondP"))
		{
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(particles);
			foreach (ParticleSystem.Particle particle in particles)
			{
				Instantiate(Resources.Load("DiamondPA"), particle.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("DoubleBulletP"))
		{
			// Each remaining branch repeats this pattern and differs only in its tag and prefab
			// name.
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(particles);
			foreach (ParticleSystem.Particle particle in particles)
			{
				Instantiate(Resources.Load("DoubleBulletPA"), particle.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("TwoX"))
		{
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(particles);
			foreach (ParticleSystem.Particle particle in particles)
			{
				Instantiate(Resources.Load("TwoXA"), particle.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("MagnetP"))
		{
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(particles);
			foreach (ParticleSystem.Particle particle in particles)
			{
				Instantiate(Resources.Load("MagnetA"), particle.position, Quaternion.Euler(0f, 0f, 0f));
			}
			Destroy(other.gameObject);
		}
		else if (other.CompareTag("BoostP"))
		{
			ParticleSystem.Particle[] particles = new ParticleSystem.Particle[other.GetComponent<ParticleSystem>().particleCount];
			other.GetComponent<ParticleSystem>().GetParticles(particles);
			foreach (ParticleSystem.Particle particle in particles)
			{
				Instantiate(Resources.Load("BoostA"), particle.position, Quaternion.Euler(0f, 0f, 0f));
			}
			// A collision whose tag matches none of the six branches spawns nothing and leaves the
			// emitter in place.
			Destroy(other.gameObject);
		}
	}
}
