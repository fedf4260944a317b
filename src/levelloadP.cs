/*
 * Loading step for prop levels: it resets timeScale to 1 and shows "LOADING...". After 0.1 seconds
 * it loads "prop" followed by Prop.pLVL, so pLVL 2 loads prop2.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class levelloadP : MonoBehaviour {
public GUISkin  menuSkin  = null;
    public IEnumerator  Start () {
        menuSkin.label.fontSize = Screen.width / 20;
        Time.timeScale = 1.0f;
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("prop" + Prop.pLVL);
    }
    public void  OnGUI () {
        GUI.skin = menuSkin;
        GUI.Label(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 3, Screen.width / 5), "LOADING...");
    }

	public void Main(){}
}
