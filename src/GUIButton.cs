using UnityEngine;

/// <summary>
/// Buttons drawn through GUI.Button: true on the frame of a click inside the rect.
/// </summary>
public static class GUIButton {
	
	public static bool Button(Rect rect, GUIContent content, GUIStyle style){
		return GUI.Button(rect, content, style);
	}
	
	/// <summary>
	/// Draws nothing of its own, so it serves as a click area over what is already drawn.
	/// </summary>
	public static bool Button(Rect rect){
		return GUI.Button(rect, GUIContent.none, GUIStyle.none);
	}
}
