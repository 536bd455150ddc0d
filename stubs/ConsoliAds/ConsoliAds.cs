// Stands in for the ConsoliAds ad service: prints the ad that would be shown; a rewarded video counts as watched at once.
using System;

public class ConsoliAds
{
    static ConsoliAds instance;

    public static event Action<int> onRewardedVideoAdCompletedEvent;

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
                instance = new ConsoliAds();
            return instance;
        }
    }

    public void LogScreen(string screen)
    {
        Console.WriteLine("ad: log screen " + screen);
    }

    public void ShowInterstitial(int placeholder)
    {
        Console.WriteLine("ad: interstitial " + placeholder);
    }

    public void ShowRewardedVideo(int placeholder)
    {
        Console.WriteLine("ad: rewarded video " + placeholder);
        onRewardedVideoAdCompletedEvent?.Invoke(placeholder);
    }
}
