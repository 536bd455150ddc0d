// Stands in for the Flurry analytics service: prints the session events.
using System;

public static class FlurryAnalyticsCheck
{
    public static void StartFlurry(string screen)
    {
        Console.WriteLine("analytics: start " + screen);
    }

    public static void EndSessionFlurry()
    {
        Console.WriteLine("analytics: end session");
    }
}
