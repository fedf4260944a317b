using System;
using UnityEngine;
/// <summary>
/// The game's settings and per-stage tables, shared by every scene. Stage n reads index n-1:
/// gold, silver and bronze times rise, a record time of 0 means none yet, and pCoins is the prize.
/// </summary>
[Serializable]
public class DATA
{
    public static int optSteerPos = 1;
    public static int optSteerMode = 2;
    public static int optMusic = 1;
    public static string levelToLoad = "mainMenu";
    public static string carToLoad = "carBuggy";
    public static int coins;
    public static float[] gTimes = new float[] { 30, 60, 30, 30 };
    public static float[] sTimes = new float[] { 45, 90, 45, 45 };
    public static float[] bTimes = new float[] { 60, 120, 60, 60 };
    public static float[] rTimes = new float[] { 0, 0, 0, 0 };
    public static int[] pCoins = new int[] { 90, 0, 60, 60 };
}
