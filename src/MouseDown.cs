using System;
using UnityEngine;

/// <summary>
/// Shows the pressed texture on the button while the mouse is held down on it.
/// </summary>
[Serializable]
public class MouseDown : MonoBehaviour
{
	public Texture pressedTexture;
	public Texture originalTexture;
	
	public virtual void Start()
	{
		originalTexture = ((GUITexture) GetComponent(typeof(GUITexture))).texture;
	}
	
	public virtual void Update()
	{
		GUITexture button = (GUITexture) GetComponent(typeof(GUITexture));
		if (Input.GetMouseButton(0) && button.HitTest(Input.mousePosition))
			button.texture = pressedTexture;
		else if (Input.GetMouseButtonUp(0))
			button.texture = originalTexture;
	}
}
