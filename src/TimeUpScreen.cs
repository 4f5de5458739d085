/*
 * Handles the time-up screen's buttons on a mouse press. Play again reloads the current scene,
 * level select loads the scene index in _levelselection, and menu loads scene 1, each half a
 * second after the click sound starts.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class TimeUpScreen : MonoBehaviour
{
	public GUITexture Playagain;
	public GUITexture Levelselection;
	public GUITexture Menu;
	public int		  _levelselection;
	public AudioClip  audio_clip;
	
	public virtual void Update()
	{
		if( Input.GetMouseButtonDown(0)  )
		{
			// Each texture is hit-tested separately, so overlapping areas would start more than
			// one load.
			if(Playagain.HitTest(Input.mousePosition))
			{
				if(LevelSelectionManager.sound)
		 		audio.PlayOneShot(audio_clip);
				StartCoroutine(LoadGamePlay(.5f));
			}
			
			if(Levelselection.HitTest(Input.mousePosition))
			{
				if(LevelSelectionManager.sound)
		 		audio.PlayOneShot(audio_clip);
				StartCoroutine(LevelSelect(.5f));
			}
			
			if(Menu.HitTest(Input.mousePosition))
			{
				if(LevelSelectionManager.sound)
		 		audio.PlayOneShot(audio_clip);
				StartCoroutine(GoToMenu(.5f));		
			}
		}
	}
	
	public virtual IEnumerator LoadGamePlay(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public virtual IEnumerator LevelSelect(float time)
	{
		yield return new WaitForSeconds(time);
		// _levelselection is a build index set in the inspector; if left at its default of 0, this
		// loads scene 0.
		Application.LoadLevel(_levelselection);
	}
	
	public virtual IEnumerator GoToMenu(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(1);
	}
}
