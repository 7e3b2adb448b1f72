/*
 * Once at start, fits this object's camera viewport to 16:9, centring a letterbox on taller
 * windows and a pillarbox on wider ones.
 */
using UnityEngine;

public class ScreenResolutionScript : MonoBehaviour
{

	void Start()
	{
		float t_targetAspect = 16f / 9f;

		float t_windowaspect = (float)Screen.width / (float)Screen.height;

		float t_scaleheight = t_windowaspect / t_targetAspect;

		Camera t_camera = gameObject.GetComponent<Camera>();

		// At 4:3, 1.333/1.778 gives 0.75: height 0.75, y 0.125.
		if (t_scaleheight < 1.0f)
		{
			Rect t_rect = t_camera.rect;

			t_rect.width = 1.0f;
			t_rect.height = t_scaleheight;
			t_rect.x = 0; 
			t_rect.y = (1.0f - t_scaleheight) / 2.0f;

			t_camera.rect = t_rect;
		} 
		else
		{
			// add pillarbox
			float t_scalewidth = 1.0f / t_scaleheight;

			Rect t_rect = t_camera.rect;

			// At 21:9 the width is 0.762 and x is 0.119.
			t_rect.width = t_scalewidth;
			t_rect.height = 1.0f;
			t_rect.x = (1.0f - t_scalewidth) / 2.0f;
			t_rect.y = 0;

			t_camera.rect = t_rect;
		}
	}
}
