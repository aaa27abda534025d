/*
 * Immediate-mode GUI drop-down list, called every OnGUI event. A mouse press inside position opens
 * the list. The next mouse release while open reports true and closes it. listEntry holds the
 * choice made in the grid drawn between those events.
 */
using System;
using UnityEngine;

public class Popup
{
	private static int popupListHash = "PopupList".GetHashCode();
	
	public Popup(){}
	
	public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent[] listContent, GUIStyle listStyle){
		// The strings convert to GUIStyle by name from the current skin.
		return List(position, ref showList, ref listEntry, listContent, "button", "box", listStyle);
	}
	
	public static bool List(Rect position, ref bool showList, ref int listEntry, GUIContent[] listContent, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle){
		int controlID = GUIUtility.GetControlID(popupListHash, FocusType.Passive);
		bool triggered = false;
		switch (Event.current.GetTypeForControl(controlID)){
			case EventType.mouseDown:
				if (position.Contains(Event.current.mousePosition))
				{
					GUIUtility.hotControl = controlID;
					showList = true;
				}
				break;
			case EventType.mouseUp:
				if (showList)
				{
					triggered = true;
				}
				break;
		}
		if (showList)
		{
			// Height is the first entry's height times the entry count, so listContent must not be
			// empty.
			Rect listRect = new Rect(position.x, position.y, position.width, listStyle.CalcHeight(listContent[0], 1.0f) * listContent.Length);
			GUI.Box(listRect, string.Empty, boxStyle);
			listEntry = GUI.SelectionGrid(listRect, listEntry, listContent, 1, listStyle);
		}
		if (triggered){
			showList = false;
		}
		return triggered;
	}
}
