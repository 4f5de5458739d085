/*
 * Each frame checks every finger still down (Began, Moved or Stationary) against the seven speed
 * buttons' screen rectangles. It sets the static flag of each button a finger is on and tells
 * TouchControl through wheelControlActive whether any finger was on any button. A flag set here
 * stays true after its finger leaves.
 */
using System;
using UnityEngine;

/// <summary>
/// The speed buttons: a finger on a button sets its flag; TouchControl clears the flags.
/// </summary>
[Serializable]
public class RayCastController : MonoBehaviour
{
	public GUITexture FWD_Slow;
	public GUITexture FWD_Half;
	public GUITexture FWD_Full;
	public GUITexture REV_Slow;
	public GUITexture REV_Half;
	public GUITexture REV_Full;
	public GUITexture stop;
	[NonSerialized] public static bool FWD_Slow_button;
	[NonSerialized] public static bool FWD_Half_button;
	[NonSerialized] public static bool FWD_Full_button;
	[NonSerialized] public static bool REV_Slow_button;
	[NonSerialized] public static bool REV_Half_button;
	[NonSerialized] public static bool REV_Full_button;
	[NonSerialized] public static bool stop_buttn;
	
	public virtual void Update()
	{
		bool onButton = false;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Moved && touch.phase != TouchPhase.Stationary)
				continue;
			if (Pressed(FWD_Slow, touch)) FWD_Slow_button = onButton = true;
			if (Pressed(FWD_Half, touch)) FWD_Half_button = onButton = true;
			if (Pressed(FWD_Full, touch)) FWD_Full_button = onButton = true;
			if (Pressed(REV_Slow, touch)) REV_Slow_button = onButton = true;
			if (Pressed(REV_Half, touch)) REV_Half_button = onButton = true;
			if (Pressed(REV_Full, touch)) REV_Full_button = onButton = true;
			if (Pressed(stop, touch)) stop_buttn = onButton = true;
		}
		TouchControl.wheelControlActive = onButton;
	}
	
	static bool Pressed(GUITexture button, Touch touch)
	{
		// Rect.Contains takes the left and bottom edges but not the right and top, so stop at
		// 600,40 sized 80x50 counts x from 600 up to but not including 680.
		return button.GetScreenRect().Contains(touch.position);
	}
}
