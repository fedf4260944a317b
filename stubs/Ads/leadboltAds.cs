// Stand-in for the Leadbolt ad component (ad services are not rebuilt here): it only logs that
// an interstitial was asked for, and counts it.
using System;
using UnityEngine;

public class leadboltAds : MonoBehaviour
{
    public static int interstitials;

    public void showInterstitial()
    {
        interstitials++;
        Console.WriteLine("(ad stand-in) Leadbolt interstitial asked for");
    }
}
