// Stand-in for the AppLovin ad service (ad services are not rebuilt here): it only logs that
// an interstitial was asked for, and counts it.
using System;

public static class AppLovin
{
    public static int interstitials;

    public static void ShowInterstitial()
    {
        interstitials++;
        Console.WriteLine("(ad stand-in) AppLovin interstitial asked for");
    }
}
