/*
 * Places this object's GUI texture as a 240 by 200 pixel banner once at start.
 */
using UnityEngine;

public class GuiBannerAdPosition : MonoBehaviour
{
	public bool InGameAd = true;

	void Start ()
	{
		// With position and scale at zero, pixelInset alone sets the rectangle. On a screen 1920
		// pixels wide, x is 1670, so the banner ends 10 pixels from the right edge.
		transform.position = Vector3.zero;
		transform.localScale = Vector3.zero;
		
		if( InGameAd )
		{
			guiTexture.pixelInset = new Rect( Screen.width - 250, 10, 240, 200 );
		}
		else
		{
			guiTexture.pixelInset = new Rect( Screen.width - 250, Screen.height - 210, 240, 200 );
		}
	}
}
