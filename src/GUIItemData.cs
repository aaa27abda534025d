/*
 * Wraps one immediate-mode GUI element that is redrawn through Unity's GUI calls each time Show
 * runs, choosing a draw routine by its kind. The constructor fills a delegate table indexed by the
 * enum's integer value and installs empty click and toggle handlers, so callbacks may be
 * registered later or never. While disabled, the element draws with the disabled style and content
 * instead. Toggles compare the value before and after each draw to fire their callback only on a
 * change.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIItemData
{
    [Serializable]
    public enum Type
    {
        Box,
        Button,
        Toggle,
        Label,
        Image
    }
    
    public Rect rect;
    public Type type;
    public GUIStyle style;
    public GUIStyle disabledStyle;
    public GUIContent content;  // for text + icon
    public GUIContent disabledContent;
    public Texture Image;
    public Rect ImageRect;
    private Rect textureRect;
    public bool bVal; //bool used for button ON / checkmark
    private bool prevbVal;
    private delegate void DrawFunction();
    /// <summary>
    /// Slot order must match the Type enum values, because Show indexes this array with (int)type.
    /// </summary>
    private DrawFunction[] DrawGUI = new DrawFunction[5];
    public delegate void OnClick();
    OnClick OnClickFunction;
    public delegate void OnToggle(bool bVal);
    OnToggle OnToggleFunction;
    public bool canBeDisabled;
    public bool disabled;
    public bool fadeIn;
    public bool fadeOut;
    public bool showRed;
    

    public GUIItemData()
    {
        DrawGUI[0] = new DrawFunction(DrawBox);
        DrawGUI[1] = new DrawFunction(DrawButton);
        DrawGUI[2] = new DrawFunction(DrawToggle);
        DrawGUI[3] = new DrawFunction(DrawLabel);
        DrawGUI[4] = new DrawFunction(DrawImage);
        OnClickFunction = new OnClick(DummyOnClick);
        OnToggleFunction = new OnToggle(DummyOnToggle);
    }
    public void SetSkin(GUISkin skin)
    {
        // Image has no case, so an Image item keeps whatever style it already had.
        switch(type)
        {
            case Type.Box:
                style = skin.box;
                break;
            case Type.Button:
                style = skin.button;
                break;
            case Type.Toggle:
                style = skin.toggle;
                break;
            case Type.Label:
                style = skin.label;
                break;
        }
    }
    void DummyOnClick()
    {

    }
    void DummyOnToggle(bool b)
    {

    }
    public void InitTextureRect(Rect rc)
    {
        ImageRect = rc;
    }    
    void DrawImage()
    {
        GUI.BeginGroup(rect);
        if (disabled)
        {
            // A disabled image draws the disabled style's normal background texture, so
            // disabledStyle must be set before disabling an Image item.
            GUI.DrawTexture(ImageRect, disabledStyle.normal.background);
        }
        else
        {
            GUI.DrawTexture(ImageRect, Image);
        }
        GUI.EndGroup();
    }
    void DrawButton()
    {
        if (disabled)
        {
            // A disabled button still reacts to clicks, but only to play the negative sound; the
            // registered click handler is not called.
            if (GUIButton.Button(rect, disabledContent, disabledStyle))
            {
                GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.negativeClick);
            }
        }
        else
        {
            if (GUIButton.Button(rect, content, style))
            {
                GameStateManager.Instance.soundManager.PlaySingleShot(GameStateManager.Instance.soundManager.guiClick);
                OnClickFunction();
            }
        }
    }
    void DrawToggle()
    {
        if (disabled)
            GUI.Toggle(rect, bVal, disabledContent, disabledStyle);
        else
        {
            // Saving the value first lets the code detect a user click, because GUI.Toggle returns
            // the flipped value only on the frame it was clicked.
            prevbVal = bVal;
            bVal = GUI.Toggle(rect, bVal, content, style);
            if (prevbVal != bVal)
            {
                Debug.Log("toggle");
                OnToggleFunction.Invoke(bVal);
            }
        }            
    }
    /// <summary>
    /// Changes the value without firing the toggle callback, since the next draw passes this value
    /// in and gets it back unchanged unless clicked.
    /// </summary>
    public void SetToggleValue(bool b)
    {
        bVal = b;
        prevbVal = b;
    }
    void DrawLabel()
    {
        if(disabled)
            GUI.Label(rect, disabledContent, disabledStyle);
        else
            GUI.Label(rect, content, style);
    }
    void DrawBox()
    {
        if (disabled)
            GUI.Box(rect, disabledContent, disabledStyle);
        else
            GUI.Box(rect, content, style);
    }
    public void RegisterOnClick(OnClick onClickFunc)
    {
        OnClickFunction = onClickFunc;
    }
    public void RegisterOnToggle(OnToggle onToggleFunc)
    {
        OnToggleFunction = onToggleFunc;
    }
    public void SetRect(float x, float y, float w, float h)
    {
        // Arguments are fractions of the screen, so x = 0.25 on a 1920-pixel-wide screen gives
        // 480; the result is fixed at call time and does not follow later resolution changes.
        rect = new Rect(x * Screen.width, y * Screen.height, w * Screen.width, h * Screen.height);
    }
    public void Show()
    {
        // The colour is restored afterwards so the red tint does not spread to GUI calls drawn
        // later in the same pass.
        Color originalColor = GUI.color;
        if (showRed)        
            GUI.color = Color.red;
        DrawGUI[(int)type]();
        GUI.color = originalColor;
    }
    public bool GetVal()
    {
        return bVal;
    }
    public void disable()
    {
        disabled = true;
    }
    public void enable()
    {
        disabled = false;
    }
}
