/*
 * Regenerates a stock value kept in PlayerPrefs by one unit per 300-second period, capped at 50,
 * and shows the countdown and the stock in two UI Text objects. While stock is below the cap,
 * Update runs Timer each frame, which saves the wall-clock time and remaining seconds. On Start,
 * and when the app regains focus, stockIncreaseAfterTime uses the real time passed since that save
 * to credit whole missed periods and resume mid-period. Whenever stock is below 10 after a change,
 * a notification is scheduled for the seconds needed to reach 10.
 */
using Assets.SimpleAndroidNotifications;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StockTimeControl : MonoBehaviour
{
    double DifferenceTime;
    public static float TotalTimeInSeconds;
    float timeSet = 300f;
    int sec, min;

    public GameObject TimerText, StockValue;
    public static bool StartTimer; 
    // Use this for initialization
    void Start()
    {
        TotalTimeInSeconds = timeSet;
        // GetInt returns 0 for a missing key, so on the first run stock is seeded full at 50.
        if (PlayerPrefs.GetInt("StockSetOnce") == 0)
        {
            PlayerPrefs.SetInt("StockSetOnce", 1);
            PlayerPrefs.SetInt("StockValue", 50);
            StockValue.GetComponent<Text>().text = string.Format("{0:00}", PlayerPrefs.GetInt("StockValue"));//current value
            TimerText.GetComponent<Text>().text = "FULL";
        }
        if (PlayerPrefs.GetInt("TimeSaved") == 1)
        {
            print("Time Saving");
            stockIncreaseAfterTime();
        }
        else
        {
            setTimeAndStock();
        }
    }
    void stockIncreaseAfterTime()
    {
        DifferenceTime = DifferenceInTime();
        print("DifferenceTime  :: " + DifferenceTime+ "Total Time Show" + PlayerPrefs.GetInt("TimerShowSave"));
        // Turns the saved remaining seconds into time already spent in the period, adds the
        // offline seconds, and wraps within one period. Example: saved 120, offline 500 gives
        // (300-120+500)%300 = 80, so 220 seconds remain.
        TotalTimeInSeconds = timeSet - ((timeSet - PlayerPrefs.GetInt("TimerShowSave") + (float)DifferenceTime) % timeSet);
        
        // Same sum, divided by the period, gives the whole periods earned: 680/300 = 2 units in
        // the example above.
        int elapsedPeriods = (int)timeSet - PlayerPrefs.GetInt("TimerShowSave") + (int)DifferenceTime;
        elapsedPeriods = elapsedPeriods / (int)timeSet;
        PlayerPrefs.SetInt("StockValue", PlayerPrefs.GetInt("StockValue") + elapsedPeriods);
        if (PlayerPrefs.GetInt("StockValue") < 10) {
            // Example: stock 7 schedules a notification 3*300 = 900 seconds ahead.
            int diff = 10 - PlayerPrefs.GetInt("StockValue");
            int exactSec = diff * (int)timeSet;
            NotificationExample ne = new NotificationExample();
            ne.notificationCall(exactSec);
        }
        // Saving now makes the next call measure only time after this one, so the same offline
        // time is not credited twice.
        saveCurrentTime();
        setTimeAndStock();       
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus&&PlayerPrefs.GetInt("TimeSaved") == 1)
        {
            stockIncreaseAfterTime();
        }
    }

    void setTimeAndStock() {
        // Clamps any overshoot from offline credit back to 50 and clears TimeSaved, so later
        // starts and focus changes skip the offline calculation.
        if (PlayerPrefs.GetInt("StockValue")>=50)
        {
            TimerText.GetComponent<Text>().text = "FULL";//current value
            PlayerPrefs.SetInt("StockValue", 50);
            PlayerPrefs.SetInt("TimeSaved", 0);
            StartTimer = false;
        }
        else
        {
            StartTimer = true;
            min = Mathf.FloorToInt(TotalTimeInSeconds / 60);
            sec = Mathf.FloorToInt(TotalTimeInSeconds - (min * 60));
            TimerText.GetComponent<Text>().text = string.Format("{0:00}:{1:00}", min, sec);
        }
        StockValue.GetComponent<Text>().text = string.Format("{0:00}", PlayerPrefs.GetInt("StockValue"));
    }

    // Update is called once per frame
    void Update()
    {
        if (StartTimer)
        {
            Timer();
        }
    }

    void Timer()
    {
        
        if (TotalTimeInSeconds> 0 && PlayerPrefs.GetInt("StockValue") < 50)
        {
            // Saved every frame so the stored time and remaining seconds are current whenever the
            // app closes or loses focus.
            saveCurrentTime();
            TotalTimeInSeconds -= Time.deltaTime;
            min = Mathf.FloorToInt(TotalTimeInSeconds / 60);
            sec = Mathf.FloorToInt(TotalTimeInSeconds - (min * 60));
            string time = string.Format("{0:00}:{1:00}", min, sec);
            TimerText.GetComponent<Text>().text = time;
            // A period has finished: the countdown restarts at 300 and stock grows by one.
            if (TotalTimeInSeconds <= 0)
            {
                string exactTime = string.Format("{0:00}:{1:00}", min, sec);
                TimerText.GetComponent<Text>().text = exactTime;
                if (PlayerPrefs.GetInt("StockValue") < 50)
                {
                    TotalTimeInSeconds = timeSet;
                    int prefsValue = PlayerPrefs.GetInt("StockValue");
                    PlayerPrefs.SetInt("StockValue", prefsValue + 1);
                    if (PlayerPrefs.GetInt("StockValue") < 10)
                    {
                        int diff = 10 - PlayerPrefs.GetInt("StockValue");
                        int exactSec = diff * (int)timeSet;
                        NotificationExample ne = new NotificationExample();
                        ne.notificationCall(exactSec);
                    }
                    StockValue.GetComponent<Text>().text = PlayerPrefs.GetInt("StockValue").ToString();
                    if (PlayerPrefs.GetInt("StockValue") >= 50)
                    {
                        StartTimer = false;
                        TimerText.GetComponent<Text>().text = "FULL";

                    }
                }
                else
                {
                    StartTimer = false;
                    PlayerPrefs.SetInt("TimeSaved", 0);
                    min = 0;sec = 0;
                    TimerText.GetComponent<Text>().text = string.Format("{0:00}:{1:00}", min, sec);
                    int currentvalue = PlayerPrefs.GetInt("StockValue");
                    if (currentvalue >= 50)
                    {
                        TimerText.GetComponent<Text>().text = "FULL";

                    }
                }
            }
        }
    }
    private void saveCurrentTime()
    {
        PlayerPrefs.SetString("DateTime", DateTime.Now.ToString());
        // Remaining time is truncated to whole seconds.
        PlayerPrefs.SetInt("TimerShowSave", (int)TotalTimeInSeconds);
        PlayerPrefs.SetInt("TimeSaved", 1);
    }
    private float DifferenceInTime()
    {
        DateTime CurrentDateTime = DateTime.Now;
        // Parses the string written by DateTime.ToString; the result is negative if the clock is
        // now earlier than the saved time.
        DateTime OldDateTime = DateTime.Parse(PlayerPrefs.GetString("DateTime"));
        TimeSpan ts = CurrentDateTime.Subtract(OldDateTime);
        return (float)ts.TotalSeconds;           
    }
}
