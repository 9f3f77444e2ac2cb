/*
 * Shows a one-off promo panel, then a welcome or tutorial message, in the scene it runs in. Start
 * makes sure each promo has a saved shown flag. The LoadAd coroutine then runs, and on the first
 * load of a game session it collects unshown promos, shows a refresh panel for two seconds and
 * opens one of them at random. When no promo is left, or on later loads, the instructions panel is
 * shown instead. The promo's button handler records it as shown and then falls through to the same
 * instructions logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandleAds : MonoBehaviour
{
    public GameObject RefreshPanel;

    public List<GameObject> AdsToShowList;

    public GameObject InstructionsPanel;

    public Text InstructionsDesText;

    /// <summary>
    /// Filled only inside LoadAd. It holds the promos whose saved flag is still "No".
    /// </summary>
    List<GameObject> AdsNotShown = new List<GameObject>();

    void Start()
    {
        // Keys are one-based: list entry 0 is tracked as "Ad1Shown". With three promos, the keys
        // Ad1Shown to Ad3Shown are created, each starting at "No".
        for (int i = 1; i <= AdsToShowList.Count; i++)
        {
            if (!PlayerPrefs.HasKey("Ad" + i + "Shown"))
            {
                PlayerPrefs.SetString("Ad" + i + "Shown", "No");
                Debug.Log(i);
            }
        }
        StartCoroutine("LoadAd");
    }

    IEnumerator LoadAd()
    {
        // The flag is cleared at once, so coming back to this scene later in the same session
        // skips straight to the instructions.
        if (GameManager.IsGameStart.Equals("True"))
        {
            GameManager.IsGameStart = "False";

            for (int i = 1; i <= AdsToShowList.Count; i++)
            {
                if (PlayerPrefs.GetString("Ad" + i + "Shown").Equals("No"))
                {
                    AdsNotShown.Add(AdsToShowList[i - 1]);
                }
            }

            RefreshPanel.SetActive(true);

            yield return new WaitForSeconds(2);

            RefreshPanel.SetActive(false);

            if (AdsNotShown.Count != 0)
            {
                // Random.Range with ints excludes the upper bound, so any index from 0 to Count-1
                // can be picked.
                AdsNotShown[Random.Range(0,AdsNotShown.Count)].SetActive(true);
            }
            else
            {
                // The main tutorial message wins over the welcome-back one. Either way WelcomeBack
                // is reset, so the welcome-back text shows only once.
                if (PlayerPrefs.GetString("IsMainTutorial").Equals("Yes"))
                {
                    InstructionsDesText.text = "Hey Rider welcome to\nmoto rider .\n\nlet's get you ridding\na bike and let's see\nwhat you got";
                    InstructionsPanel.SetActive(true);
                    GameManager.WelcomeBack = "No";
                }
                else if (GameManager.WelcomeBack.Equals("Yes"))
                {
                    InstructionsDesText.text = "welcome back\n\nget ready for\nmoto rider";
                    InstructionsPanel.SetActive(true);
                    GameManager.WelcomeBack = "No";
                }
            }

        }
        else
        {
            if (PlayerPrefs.GetString("IsMainTutorial").Equals("Yes"))
            {
                InstructionsDesText.text = "Hey Rider welcome to\nmoto rider .\n\nlet's get you ridding\na bike and let's see\nwhat you got";
                InstructionsPanel.SetActive(true);
                GameManager.WelcomeBack = "No";
            }
            else if (GameManager.WelcomeBack.Equals("Yes"))
            {
                InstructionsDesText.text = "welcome back\n\nget ready for\nmoto rider";
                InstructionsPanel.SetActive(true);
                GameManager.WelcomeBack = "No";
            }
        }
    }

    
    public void CloseAd(string ad)
    {
        if(ad.Equals("PoliceRoadRiot"))
        {
            AdsToShowList[0].SetActive(false);
        }
    }

    public void LetsGo()
    {
        InstructionsPanel.SetActive(false);
        PlayerPrefs.SetString("IsMainTutorial", "No");
    }

    public void PoliceRoadRiot()
    {
        // Marks the first promo as shown so Start and LoadAd skip it on later runs. It then clears
        // the pending list and shows the instructions in the promo's place.
        PlayerPrefs.SetString("Ad1Shown", "Yes");
        AdsToShowList[0].SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.othergame");


        AdsNotShown.Clear();
        ShowInstructions();
    }

    public void ShowInstructions()
    {
        if (PlayerPrefs.GetString("IsMainTutorial").Equals("Yes"))
        {
            InstructionsDesText.text = "Hey Rider welcome to\nmoto rider .\n\nlet's get you ridding\na bike and let's see\nwhat you got";
            InstructionsPanel.SetActive(true);
            GameManager.WelcomeBack = "No";
        }
        else if (GameManager.WelcomeBack.Equals("Yes"))
        {
            InstructionsDesText.text = "welcome back\n\nget ready for\nmoto rider";
            InstructionsPanel.SetActive(true);
            GameManager.WelcomeBack = "No";
        }
    }
}
