/*
 * Places the forward button one row up, on the side opposite the left and right buttons, and each
 * frame copies its touch state into the player car's FW flag. Unlike those buttons it never hides
 * itself. Its static helpers serve all three buttons: touched tests each current touch against a
 * texture, and playerCar finds the car's carControl by tag.
 */
using UnityEngine;

[System.Serializable]
public class GUIup : MonoBehaviour
{
	
	public virtual void Start ()
	{
		if (DATA.optSteerPos == 1) {
			if (Screen.width > 500) {
				GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width / 8, Screen.width / 8);
				int x = -Screen.width / 2 + 10;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				// Raised by one button width plus 20: at width 800 and height 480, y = -240+100+20
				// = -120, 10 pixels above the top of a bottom-row button.
				int y = -Screen.height / 2 + Screen.width / 8 + 20;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			} else {
				int x = -Screen.width / 2 + 10;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + Screen.width / 8 + 20;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			}
		} else {
			if (Screen.width > 500) {
				GetComponent<GUITexture>().pixelInset = new Rect (0, 0, Screen.width / 8, Screen.width / 8);
				int x = Screen.width / 2 - Screen.width / 8 - 10;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 20 + Screen.width / 8;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			} else {
				int x = Screen.width / 2 - 110;
				Rect xx = GetComponent<GUITexture>().pixelInset;
				(xx).x = x;
				GetComponent<GUITexture>().pixelInset = xx;
				int y = -Screen.height / 2 + 110;
				Rect yy = GetComponent<GUITexture>().pixelInset;
				(yy).y = y;
				GetComponent<GUITexture>().pixelInset = yy;
			}
		}
	}
	
	/// <summary>
	/// True while a touch is on the button's texture; the buttons hold the player car's flag with it.
	/// </summary>
	public static bool touched (GameObject button)
	{
		// Any one of several fingers counts, and with no touches the loop is skipped and false is
		// returned.
		foreach (Touch touch in Input.touches) {
			if (button.GetComponent<GUITexture> ().HitTest (touch.position))
				return true;
		}
		return false;
	}

	public static carControl playerCar ()
	{
		// Needs an object tagged playerCar that carries carControl; nothing is cached, so each
		// button repeats this search every frame.
		return (carControl)GameObject.FindGameObjectWithTag ("playerCar").GetComponent (typeof(carControl));
	}

	public virtual void Update ()
	{
		playerCar ().FW = touched (gameObject);
	}
	
	public virtual void Main ()
	{
	}
}
