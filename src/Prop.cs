using System;
using UnityEngine;
/// <summary>
/// The tournament: pLVL is the stage being played, from 1. Each stage's score is added and the
/// tournament moves on, to the next stage through levelloadP, or after the last back to the main
/// menu through levelload.
/// </summary>
[Serializable]
public class Prop : MonoBehaviour
{
    public const int stages = 2;
    public static int pLVL = 1;
    public static int pTournamentID;
    public static int pScore;

    public virtual void addScore(int score)
    {
        pScore += score;
        if (pLVL < stages)
        {
            pLVL++;
            Application.LoadLevel("levelloadP");
        }
        else
        {
            DATA.levelToLoad = "mainMenu";
            Application.LoadLevel("levelload");
        }
    }
}
