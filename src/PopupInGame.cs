/*
 * Holds one in-game popup's kind, rect, image and text, with its label style taken from the GUI
 * manager.
 */
using UnityEngine;

public class PopupInGame  
{
	public enum Type {
		boom,
		chest,
		diamond,
	}
	public Type type;
	public Rect rect;
	public Texture texture;
	public string text;
	public GUIStyle labelStyle;	

	public PopupInGame () 
	{
		labelStyle = GameStateManager.Instance.GUIManager.PopupTextStyle;
	}

}
