/*
 * Loops a frame animation on the loading texture, moving one frame forward each time timer reaches
 * playRate. After three full passes it loads scene level_int if that scene has finished streaming;
 * otherwise it records the percentage loaded and starts counting passes again.
 */
using System;
using UnityEngine;

[Serializable]
public class Preloader : MonoBehaviour
{
	public GUITexture loading_gui_texture;
	public Texture[]  texture;
	public float      process_count;
	[NonSerialized]   public static int perloader_int = 23;
	[NonSerialized]   public static int level_int;
	public float 	  percentageLoaded;
	public float	  playRate;
	public float	  framePointer;
	public float	  timer;
	
	public virtual void Start()
	{
		process_count   = 0;
	}
	
	public virtual void Update()
	{
		TextureAnimation();
	}
	
	public virtual void TextureAnimation()
	{
		// timer counts Update calls, not seconds, so with a playRate of 5 each image stays up for
		// five rendered frames.
		timer += 1;
		
		if(timer < playRate || framePointer >= texture.Length)
		return;
		
		loading_gui_texture.texture = texture[ (int) framePointer ];
		framePointer += 1;
		if(framePointer == texture.Length)
		{
			process_count += 1;
			if(process_count == 3)
			{
				if(Application.GetStreamProgressForLevel(level_int) == 1)
				Application.LoadLevel(level_int);
				else
				{
					percentageLoaded = Application.GetStreamProgressForLevel(level_int)*100;
					process_count = 0;
				}
			}
			framePointer = 0;
		}
		timer = 0;
	}
}
