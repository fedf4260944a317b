/*
 * Places a touch button on the bottom row and each frame copies whether it is pressed into the
 * player car's TL flag, using GUIup's touch test and car lookup. DATA.optSteerPos 1 puts it second
 * from the right edge, any other value at the left edge; it hides itself unless DATA.optSteerMode
 * is 2.
 */
using UnityEngine;

[System.Serializable]
public class GUIleft : MonoBehaviour
{
	
	public virtual void Start ()
	{
		if (DATA.optSteerPos == 1) {
			if (Screen.width > 500) {
				GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width / 8, Screen.width / 8);
				// Two button widths plus 20 in from the right edge: at width 800, x = 400-200-20 =
				// 180, so the button ends at 280, 10 pixels before the right button starts.
				int x = Screen.width / 2 - Screen.width / 8 * 2 - 20;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				// Offsets are measured from the object's position, so -Screen.height / 2 + 10 is
				// 10 pixels above the bottom only when that position is the screen centre.
				int y = -Screen.height / 2 + 10;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			} else {
				int x = Screen.width / 2 - 220;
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
				int x = -Screen.width / 2 + 10;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 10;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			} else {
				int x = -Screen.width / 2 + 10;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 10;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			}
		}
		if (DATA.optSteerMode != 2) {
			gameObject.SetActive(false);
		}
	}
	
	// Runs only while the button is shown.
	public virtual void Update ()
	{
		GUIup.playerCar ().TL = GUIup.touched (gameObject);
	}
	
	public virtual void Main ()
	{
	}
}
