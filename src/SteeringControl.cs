using System;
using UnityEngine;

/// <summary>
/// The on-screen steering wheel: x is a finger's horizontal offset from the wheel's centre over
/// half its width, from -1 to 1, and 0 while no finger is on the wheel.
/// </summary>
[Serializable]
public class SteeringControl : MonoBehaviour
{
	public float x;
	
	public virtual void Update()
	{
		Rect wheel = ((GUITexture) GetComponent(typeof(GUITexture))).GetScreenRect();
		x = 0;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && wheel.Contains(touch.position))
				x = (touch.position.x - (wheel.x + wheel.width / 2)) / (wheel.width / 2);
		}
	}
}
