/*
 * Static helpers for drawing screen rectangles with immediate-mode GUI. A 1x1 white texture is
 * created on first use, then tinted to draw filled rects and four-strip borders. Two helpers turn
 * a pair of screen points into a GUI Rect with a top-left origin, or into viewport-space Bounds
 * that span the camera's clip range.
 */
using Kimaya;
using UnityEngine;
using UnityEngine.UI;

public static class Utils {
	static Texture2D _whiteTexture;
	public static Texture2D WhiteTexture {
		get {
			// Created on first access and cached. It is created again if the texture was
			// destroyed, because Unity's null check returns true for destroyed objects.
			if (_whiteTexture == null) {
				_whiteTexture = new Texture2D(1, 1);
				_whiteTexture.SetPixel(0, 0, Color.white);
				_whiteTexture.Apply();
			}

			return _whiteTexture;
		}
	}

	public static void DrawScreenRect(Rect rect, Color color) {
		// The tint is applied through GUI.color and reset to white afterwards, so later GUI draws
		// are not tinted.
		GUI.color = color;
		GUI.DrawTexture(rect, WhiteTexture);
		GUI.color = Color.white;
	}

	/// <summary>
	/// All four strips lie inside rect, so the border never draws outside it; the corner squares
	/// are drawn twice.
	/// </summary>
	public static void DrawScreenRectBorder(Rect rect, float thickness, Color color) {
		// Top
		Utils.DrawScreenRect(new Rect(rect.xMin, rect.yMin, rect.width, thickness), color);
		// Left
		Utils.DrawScreenRect(new Rect(rect.xMin, rect.yMin, thickness, rect.height), color);
		// Right
		Utils.DrawScreenRect(new Rect(rect.xMax - thickness, rect.yMin, thickness, rect.height), color);
		// Bottom
		Utils.DrawScreenRect(new Rect(rect.xMin, rect.yMax - thickness, rect.width, thickness), color);
	}

	/// <summary>
	/// Flips y from a bottom-left origin to GUI's top-left origin. For example, with Screen.height
	/// 1080, a y of 100 becomes 980. Min and Max then make the order of the two points irrelevant.
	/// </summary>
	public static Rect GetScreenRect(Vector3 screenPosition1, Vector3 screenPosition2) {
		// Move origin from bottom left to top left
		screenPosition1.y = Screen.height - screenPosition1.y;
		screenPosition2.y = Screen.height - screenPosition2.y;
		// Calculate corners
		var topLeft = Vector3.Min(screenPosition1, screenPosition2);
		var bottomRight = Vector3.Max(screenPosition1, screenPosition2);
		// Create Rect
		return Rect.MinMaxRect(topLeft.x, topLeft.y, bottomRight.x, bottomRight.y);
	}

	public static Bounds GetViewportBounds(Camera camera, Vector3 screenPosition1, Vector3 screenPosition2) {
		var v1 = camera.ScreenToViewportPoint(screenPosition1);
		var v2 = camera.ScreenToViewportPoint(screenPosition2);
		var min = Vector3.Min(v1, v2);
		var max = Vector3.Max(v1, v2);
		// z spans the near to far clip planes, so a viewport-space point at any depth inside the
		// on-screen box falls within the Bounds.
		min.z = camera.nearClipPlane;
		max.z = camera.farClipPlane;

		var bounds = new Bounds();
		bounds.SetMinMax(min, max);
		return bounds;
	}
}
