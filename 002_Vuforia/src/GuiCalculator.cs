/*
 * Static helpers that size and place immediate-mode GUI rectangles against the screen, keep aspect
 * ratios and convert between top-left and bottom-left origins.
 */
using UnityEngine;

public class GuiCalculator 
{
	// Purpose : Return x pos the area is at the center of the screen horizontally
	// Parameter : width of the area you want to center
	// Return : x pos of the area, 
	public static float AlignXCenter(float objectWidth)
	{	
		// Screen.width / 2 is integer division done before the float conversion, so a width of
		// 1081 gives 540; AlignXCenter(200) on a 1080-pixel screen returns 440.
		float screenCenterX = Screen.width / 2;
		return screenCenterX - (objectWidth / 2);
	}

	// Purpose : Return y pos the area at the center of the screen vertically
	// Parameter : height of the area you want to center
	// Return : y pos of the area, 
	public static float AlignYCenter(float objectHeight)
	{
		float screenCenterY = Screen.height / 2;
		return screenCenterY - (objectHeight / 2);
	}

	// Purpose : Return height of the object when you know the width, but unknown height
	// Parameter : gui texture and width of the object
	// Return : height of the object, so does aspect ratio
	public static float CalcHeight(GUITexture guiTexture, float objectWidth)
	{
		// Calculation
		// Final Height = current height * (new width / current width)
		return guiTexture.texture.height * (objectWidth / guiTexture.texture.width);
	}

	// Purpose : Return height of the object when you know the width, but unknown height
	// Parameter : texture and width of the object
	// Return : height of the object, so does aspect ratio
	public static float CalcHeight(Texture texture, float objectWidth)
	{
		// Scales the height by the width ratio: a 512×256 texture at width 300 gives 256 × 300/512
		// = 150.
		return texture.height * (objectWidth / texture.width);
	}

	// Purpose : Return width of the object when you know the height, but unknown width
	// Parameter : texture and height of the object
	// Return : width of the object, so does aspect ratio
	public static float CalcWidth(Texture texture, float objectHeight)
	{
		// Inverse of CalcHeight: the same 512×256 texture at height 150 gives width 300.
		return texture.width * (objectHeight / texture.height);
	}

	// Purpose : to convert gui position and size (x, y, width, height based on guitexture image) to pixel-inset position and size that works in screenspace
	// Currently, there is issue with Vuforia not able to display gui texture prefab with y pos = 0 and size bigger than screen
	// As a solution, I can use gui rect function to place the rect with the size of gui and display the image inside it

	// Parameter : gui x, gui y, width and heigth
	// Return : pixel inset x, pixel-inset y, pixel-inset width and height of the rect I will use for gui
	public static Rect ConvertRectFromGuiToPixelInset(float x, float y, float width, float height)
	{
		// On a 1920-pixel-high screen, y 100 and height 200 give 1920 − 100 − 200 = 1620, the
		// rectangle's lower edge measured from the bottom.
		return new Rect(x, Screen.height - y - height, width, height);
	}

	public static Vector2 GetRectCenter(Rect rect)
	{
		return new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2);
	}

	public static Rect SetRectCentertoRect(Rect targetRect, Rect fixedRect)
	{
		// Rect is a struct, so the caller must use the returned value; a 100×50 rect centred on
		// (0,0,400,200) lands at x 150, y 75.
		targetRect.x = fixedRect.x + fixedRect.width / 2 - targetRect.width / 2;
		targetRect.y = fixedRect.y + fixedRect.height / 2 - targetRect.height / 2;

		return targetRect;
	}
}
