/*
 * Scales immediate-mode GUI drawn against a fixed virtual resolution up to the real screen, and
 * centres rects in those virtual units.
 */
using UnityEngine;

public class GUIx : GUI 
{	
	public static Matrix4x4 TRSMatrix;
	
	public static float screenWidth = 1024f;
	public static float screenHeight = 768f;
	
	public static void init(float width, float height)
	{
		screenWidth = width;
		screenHeight = height;
	}
	
	public static void AutoResolution()
	{	
		// Example: a 2048x1536 screen over the default 1024x768 gives a scale of 2 on both axes.
		Vector2 ratio = new Vector2((float) Screen.width/screenWidth, (float) Screen.height/screenHeight);

		TRSMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x, ratio.y, 1));
		GUI.matrix = TRSMatrix;
		
	}
	
	public static Rect RectCentered(int width, int height)
	{
		// Uses integer division, so width 101 is offset by 50.
		return new Rect(screenWidth/2-width/2, screenHeight/2-height/2, width, height);			
	}		
}
