/*
 * Loading step between scenes: it resets timeScale to 1 and shows "LOADING...". After 0.1 seconds
 * it loads the scene named in DATA.levelToLoad, which gameplayControl sets before loading this
 * scene.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class levelload : MonoBehaviour {
public GUISkin  menuSkin  = null;
    public IEnumerator  Start () {
        menuSkin.label.fontSize = Screen.width / 20;
        Time.timeScale = 1.0f;
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel(DATA.levelToLoad);
    }
    public void  OnGUI () {
        GUI.skin = menuSkin;
        GUI.Label(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 3, Screen.width / 5), "LOADING...");
    }

	public void Main(){}
}
