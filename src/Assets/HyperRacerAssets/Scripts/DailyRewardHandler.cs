/*
 * Runs a five-step daily coin reward whose state lives in PlayerPrefs: PlayDate holds the time of
 * the last claim and Day the step to pay next. Start shows the card for the current step. It then
 * either enables the collect button, when at least one whole day has passed since PlayDate, or
 * starts the Counting coroutine to show a countdown. CollectDailyReward pays coins, advances Day,
 * resets PlayDate to now and restarts the countdown. OnDailyCoinsReward and BackToMain just swap
 * the main and reward panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardHandler : MonoBehaviour
{
    public GameObject Day1;
    public GameObject Day2;
    public GameObject Day3;
    public GameObject Day4;
    public GameObject Day5;

    public GameObject MainPanel;
    public GameObject DailyRewardPanel;
    public GameObject CoinsRewardedPanel;
    public GameObject CollectDailyRewardObj; /// collect reward button obj

    public Text RewardInNext;
    public Text CoinsRewardedText;


    public Text MainTotalCoins;
    public Text LuckyDrawTotalCoins;
    public Text UpgradeTotalCoins;

    /// <summary>
    /// The last claim time, re-parsed from PlayDate. Both the countdown and the one-day check
    /// measure from it.
    /// </summary>
    DateTime oldDate;
    /// <summary>
    /// True once a reward is claimable. While it is true, Counting stops updating the text.
    /// </summary>
    private bool StartCounting;
    MainUi mui;
    void Start()
    {
        mui = (MainUi)FindObjectOfType(typeof(MainUi));

        // On first run the stored time is now, so the first reward becomes available a day later.
        if (!PlayerPrefs.HasKey("PlayDate"))
        {
            PlayerPrefs.SetString("PlayDate", System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
        }
        if (!PlayerPrefs.HasKey("Day"))
        {
            PlayerPrefs.SetInt("Day", 1);
        }


        string lastPlaytime = PlayerPrefs.GetString("PlayDate");
        // Convert.ToDateTime parses with the current culture. It must accept both this format and
        // the one CollectDailyReward writes.
        oldDate = Convert.ToDateTime(lastPlaytime);


        Debug.Log("LastDay: " + oldDate);
        Debug.Log("CurrDay: " + System.DateTime.Now);


        // A Day outside 1–5 shows no reward card.
        if (PlayerPrefs.GetInt("Day") == 1)
        {
            Day1.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 2)
        {
            Day2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 3)
        {
            Day3.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 4)
        {
            Day4.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 5)
        {
            Day5.SetActive(true);
        }



        System.TimeSpan diff = System.DateTime.Now.Subtract(oldDate);

        // TimeSpan.Days counts only whole days: 23 h 59 min gives 0 and keeps the button hidden.
        if (diff.Days >= 1)
        {

            CollectDailyRewardObj.SetActive(true);
            RewardInNext.text = "time left 00 : 00 : 00 ";
            StartCounting = true;
        }
        else
        {
           
            StartCounting = false;

            StartCoroutine("Counting");

            CollectDailyRewardObj.SetActive(false);
        }
    }

    /// <summary>
    /// Updates the countdown once a second. Once a full day has passed, it shows the collect button
    /// and ends.
    /// </summary>
    IEnumerator Counting()
    {

        while (true)
        {
            yield return new WaitForSeconds(1);
            if (!StartCounting)
            {


                System.TimeSpan diffHour = System.DateTime.Now.Subtract(oldDate);
                // Shows the time left until 24 h after the last claim. After 5 h 20 min 10 s it
                // reads "time left 18 : 39 : 49". The parts are not zero-padded.
                RewardInNext.text = "time left " + (23 - diffHour.Hours).ToString() + " : " + (59 - diffHour.Minutes).ToString() + " : " + (59 - diffHour.Seconds).ToString();
                if (diffHour.Days >= 1)
                {

                    CollectDailyRewardObj.SetActive(true);
                    RewardInNext.text = "time left 00 : 00 : 00 ";
                    StartCounting = true;
                    yield break;
                }


            }
        }

    }


    /// <summary>
    /// Only swaps panels. The claim itself happens in CollectDailyReward.
    /// </summary>
    public void OnDailyCoinsReward()
    {
        MainPanel.SetActive(false);
        DailyRewardPanel.SetActive(true);
    }

    /// <summary>
    /// Only callable through the collect button, which is shown only after a full day.
    /// </summary>
    public void CollectDailyReward()
    {
        Debug.Log("New Reward!");
        // Resets the clock to now in the default culture format, which Start and the line below
        // parse again.
        PlayerPrefs.SetString("PlayDate", System.Convert.ToString(System.DateTime.Now));

        // Rewards rise from 200 to 800 over days 1–4. Day 5 pays 2000 and leaves Day at 5, so
        // later claims repeat 2000.
        if (PlayerPrefs.GetInt("Day") == 1)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 200);
            mui.MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("Day", 2);
            Day1.SetActive(false);
            Day2.SetActive(true);
            CoinsRewardedText.text = "200 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 2)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 400);
            mui.MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("Day", 3);
            Day2.SetActive(false);
            Day3.SetActive(true);
            CoinsRewardedText.text = "400 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 3)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 600);
            mui.MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("Day", 4);
            Day3.SetActive(false);
            Day4.SetActive(true);
            CoinsRewardedText.text = "600 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 4)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 800);
            mui.MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            PlayerPrefs.SetInt("Day", 5);
            Day4.SetActive(false);
            Day5.SetActive(true);
            CoinsRewardedText.text = "800 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 5)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 2000);
            mui.MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
            CoinsRewardedText.text = "2000 Coins Rewarded";
        }

        // Copies the text of this component's MainTotalCoins field to the lucky-draw and upgrade
        // screens.
        UpgradeTotalCoins.text = MainTotalCoins.text;
        LuckyDrawTotalCoins.text = MainTotalCoins.text;

        string lastPlaytime = PlayerPrefs.GetString("PlayDate");
        // Re-parses the new PlayDate so the countdown restarts from this claim.
        oldDate = Convert.ToDateTime(lastPlaytime);
        CollectDailyRewardObj.SetActive(false);


        StartCounting = false;

        // A fresh countdown. Any earlier Counting run has already ended, because the button was
        // only shown after it stopped.
        StartCoroutine("Counting");
        CoinsRewardedPanel.SetActive(true);

        // The confirmation panel is hidden 2 seconds later.
        Invoke("CoinsRewarded",2f);
    }

    private void CoinsRewarded()
    {
        CoinsRewardedPanel.SetActive(false);

    }

    public void BackToMain()
    {
        MainPanel.SetActive(true);
        DailyRewardPanel.SetActive(false);
    }
}
