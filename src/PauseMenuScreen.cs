/*
 * Handles the pause menu's buttons on each mouse press. Continue clears PauseScript.isPaused,
 * turns the touch controls back on and restores the button's normal texture from its MouseDown
 * component. Restart and Menu reset Time.timeScale and, half a second later, reload the current
 * scene or load scene 2; restartClicked tells Car_parked to keep the pause screen showing until
 * then.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PauseMenuScreen : MonoBehaviour
{
	public GUITexture ContinueTex;
	public GUITexture RestartTex;
	public GUITexture MenuButton;
	public int		  level;
	public AudioClip  audio_clip;
	[NonSerialized] public static bool restartClicked;
	
	public virtual void Start()
	{
		level  = Application.loadedLevel;
		// restartClicked is static and would otherwise carry the value from the last restart into
		// the new scene.
		restartClicked = false;
	}
	
	public virtual void Update()
	{
		if(Input.GetMouseButtonDown(0)) 
		{
			if(ContinueTex.HitTest(Input.mousePosition) )
			{
				if(LevelSelectionManager.sound)
		 		audio.PlayOneShot(audio_clip);
				TouchControl.controle_active = true;
				PauseScript.isPaused  		 = false;	
				ContinueTex.texture = ((MouseDown) ContinueTex.GetComponent(typeof(MouseDown))).originalTexture;
			}	
			
			if(RestartTex.HitTest(Input.mousePosition))
			{
				restartClicked = true;
				if(LevelSelectionManager.sound)
		 		audio.PlayOneShot(audio_clip);
				TouchControl.controle_active   = true;
				// WaitForSeconds counts scaled time, so the scale must be 1 before the coroutine
				// starts; at 0 the load would never come.
				Time.timeScale = 1;
				StartCoroutine(LoadGamePlay(.5f));
			}
			
			if(MenuButton.HitTest(Input.mousePosition))
			{
				restartClicked = true;
				if(LevelSelectionManager.sound)
		 		audio.PlayOneShot(audio_clip);
				TouchControl.controle_active   = true;
				Time.timeScale = 1;
				StartCoroutine(LevelSelectionScreen(.5f));
			}
		}
	}
	
	public virtual IEnumerator LoadGamePlay(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual IEnumerator LevelSelectionScreen(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(2);
	}
}
