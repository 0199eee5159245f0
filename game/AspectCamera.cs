/*
 * Each frame, fits the camera's viewport rect to the target aspect, 16:9 by default, and leaves
 * bands on the unused sides of the screen.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Camera))]
public class AspectCamera : MonoBehaviour
{
	public float targetAspectWidth;

	public float targetAspectHeight;

	public AspectCamera()
	{
		targetAspectWidth = 16f;
		targetAspectHeight = 9f;
	}

	public virtual void Update()
	{
		float width = Screen.width;
		float rectWidth = 1f;
		float rectHeight = 1f;
		float rectX = 0f;
		float rectY = 0f;
		// This is the height fraction the target aspect needs at full width. For example,
		// 1920x1200 gives 1080/1200 = 0.9, leaving a 0.05 band above and below. Above 1 the screen
		// is too wide, so the width is fitted and centred instead.
		rectHeight = width * (targetAspectHeight / targetAspectWidth) / Screen.height;
		float margin = 0f;
		if (!(rectHeight <= 1f))
		{
			rectWidth = Screen.height * (targetAspectWidth / targetAspectHeight) / width;
			rectHeight = 1f;
			margin = ((1f - rectWidth) / 2f);
			rectX = margin;
		}
		else
		{
			margin = ((1f - rectHeight) / 2f);
			rectY = margin;
		}
		camera.rect = new Rect(rectX, rectY, rectWidth, rectHeight);
	}

	public virtual void Main()
	{
	}
}
