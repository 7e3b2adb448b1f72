/*
 * Sizes GUI boxes to their text: the height comes from the style's CalcHeight at the given width,
 * and DisplayByWidth draws the box.
 */
using UnityEngine;

public class Helper {
	
	public static Rect GetRectByWidth(string words, float posX, float posY, float width, GUIStyle style) {
		return new Rect(posX, posY, width, style.CalcHeight(new GUIContent(words), width));
	}
	
	public static void DisplayByWidth(string words, float posX, float posY, float width, GUIStyle style) {
		GUI.Box(GetRectByWidth(words, posX, posY, width, style), words, style);
	}
}
