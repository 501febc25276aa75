// Stand-in for the EasyTouch asset package (touch gestures, ETCInput virtual controls) and for
// EasyFontTextMesh (a text renderer). Own code written from the game's calls: the host raises the
// touch events and sets the buttons.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    public delegate void TouchStartHandler(Gesture gesture);
    public enum SwipeType { None, Left, Right, Up, Down }

    public static event TouchStartHandler On_Cancel, On_TouchStart, On_TouchDown, On_TouchUp, On_SimpleTap, On_DoubleTap,
        On_LongTapStart, On_LongTap, On_LongTapEnd, On_DragStart, On_Drag, On_DragEnd, On_SwipeStart, On_Swipe, On_SwipeEnd,
        On_TouchStart2Fingers, On_TouchDown2Fingers, On_TouchUp2Fingers, On_SimpleTap2Fingers, On_DoubleTap2Fingers,
        On_LongTapStart2Fingers, On_LongTap2Fingers, On_LongTapEnd2Fingers, On_Twist, On_TwistEnd, On_PinchIn, On_PinchOut,
        On_PinchEnd, On_DragStart2Fingers, On_Drag2Fingers, On_DragEnd2Fingers, On_SwipeStart2Fingers, On_Swipe2Fingers,
        On_SwipeEnd2Fingers;

    /// <summary>One finger: the start, each frame down, and the end of a touch.</summary>
    public static void Touch(Gesture gesture, bool start, bool down, bool up)
    {
        if (start) Raise(On_TouchStart, gesture);
        if (down) Raise(On_TouchDown, gesture);
        if (up) Raise(On_TouchUp, gesture);
    }

    static void Raise(TouchStartHandler handler, Gesture gesture)
    {
        if (handler == null) return;
        foreach (TouchStartHandler h in handler.GetInvocationList())
        {
            try { h(gesture); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    internal static void Reset()
    {
        foreach (FieldInfo f in typeof(EasyTouch).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (f.FieldType == typeof(TouchStartHandler)) f.SetValue(null, null);
    }
}

public class Gesture
{
    public GameObject pickedObject;
    public Vector2 position;
    public Vector2 deltaPosition;
    public EasyTouch.SwipeType swipe;
}

/// <summary>Virtual buttons: Down and Up are true only in the frame after the button changed.</summary>
public static class ETCInput
{
    static Dictionary<string, bool> held = new Dictionary<string, bool>();
    static Dictionary<string, int> changed = new Dictionary<string, int>();

    public static void SetButton(string name, bool down)
    {
        held[name] = down;
        changed[name] = Engine.frame + 1;
    }
    public static bool GetButton(string name) => held.TryGetValue(name, out bool v) && v;
    public static bool GetButtonDown(string name) => GetButton(name) && Changed(name);
    public static bool GetButtonUp(string name) => !GetButton(name) && Changed(name);
    static bool Changed(string name) => changed.TryGetValue(name, out int f) && f == Engine.frame;
    /// <summary>The joysticks are at rest: the host has no stick command.</summary>
    public static float GetAxis(string name) => 0;
    internal static void Reset() { held.Clear(); changed.Clear(); }
}

public class EasyFontTextMesh : MonoBehaviour
{
    public string text = "";
    public string Text { get => text; set => text = value; }
}
