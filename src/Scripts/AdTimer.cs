/*
 * When an ad timer runs out, tells the scene's PlayUi and then deactivates its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdTimer : MonoBehaviour
{

    private PlayUi playui;


    // Use this for initialization
    void Start()
    {
        playui = (PlayUi)FindObjectOfType(typeof(PlayUi));
    }

    public void OnAdTimeOver()
    {
        playui.OnAdTimeOver();
        gameObject.SetActive(false);
    }


}
