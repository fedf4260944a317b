/*
 * Works like GUIleft but drives the car's TR flag, placing its button one button width further
 * right in each layout; it is likewise hidden unless DATA.optSteerMode is 2.
 */
using UnityEngine;

[System.Serializable]
public class GUIright : MonoBehaviour
{
	
	public virtual void Start ()
	{
		if (DATA.optSteerPos == 1) {
			if (Screen.width > 500) {
				GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width / 8, Screen.width / 8);
				// One button width plus 10 from the right edge, leaving a 10-pixel gap past the
				// left button. At width 800: 400-100-10 = 290.
				int x = Screen.width / 2 - Screen.width / 8 - 10;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 10;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			} else {
				// Narrow screens keep the width and height already on the texture; the fixed 110
				// equals the wide-screen formula for a 100-pixel button.
				int x = Screen.width / 2 - 110;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 10;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			}
		} else {
			if (Screen.width > 500) {
				GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width / 8, Screen.width / 8);
				// One button width plus 10 from the left edge, so at width 800 it starts at -290,
				// right where the left button's 100 pixels end.
				int x = -Screen.width / 2 + Screen.width / 8 + 10;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 10;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			} else {
				int x = -Screen.width / 2 + 110;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 10;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			}
		}
		// Start runs only once, so a hidden button keeps this layout if activated later, and TR is
		// no longer written because Update stops running.
		if (DATA.optSteerMode != 2) {
			gameObject.SetActive(false);
		}
	}
	
	// Runs only while the button is shown.
	public virtual void Update ()
	{
		GUIup.playerCar ().TR = GUIup.touched (gameObject);
	}
	
	public virtual void Main ()
	{
	}
}
