/*
 * Shows a LOADING label, then loads the main menu scene after a tenth of a second.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
[Serializable]
public class gameload : MonoBehaviour
{
    public GUISkin menuSkin;
    public gameload()
    {
    }

    public  virtual IEnumerator Start()
    {
        // Label font scales with screen width: 800 pixels wide gives size 40.
        menuSkin.label.fontSize = Screen.width / 20;
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("mainMenu");
    }

    public  virtual void OnGUI()
    {
        GUI.skin = menuSkin;
        GUI.Label(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 3, Screen.width / 5), "LOADING...");
    }
}
