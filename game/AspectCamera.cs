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
		float height = Screen.height;
		float num = width * (targetAspectHeight / targetAspectWidth);
		float num2 = 1f;
		float num3 = 1f;
		float num4 = 0f;
		float num5 = 0f;
		// Height a 16:9 picture needs over screen height; 1024x768 gives 0.75, a 0.125 bar top and
		// bottom.
		num3 = num / (float)Screen.height;
		float num6 = 0f;
		if (!(num3 <= 1f))
		{
			// Wider screen: width narrowed and centred; 2520x1080 gives about 0.762 wide at x
			// 0.119.
			float num7 = (float)Screen.height * (targetAspectWidth / targetAspectHeight);
			num2 = num7 / width;
			num3 = 1f;
			num6 = ((1f - num2) / 2f);
			num4 = num6;
		}
		else
		{
			num6 = ((1f - num3) / 2f);
			num5 = num6;
		}
		camera.rect = new Rect(num4, num5, num2, num3);
	}

	public virtual void Main()
	{
	}
}
