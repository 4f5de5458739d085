/*
 * Handles the win screen's buttons. A click on the menu texture loads scene 0, and a click on play
 * again reloads the current scene, each after a half-second delay during which the click sound
 * plays.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class GameWin2 : MonoBehaviour
{
	public GUITexture MenuButton;
	public GUITexture PlayAgain;
	public AudioClip  audio_clip;
	
	public virtual void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(MenuButton.HitTest(Input.mousePosition) )
			{
				if(LevelSelectionManager.sound)
				audio.PlayOneShot(audio_clip);
				
				StartCoroutine(LoadGamePlay(.5f));
			}
			
			// Each texture is tested separately, so a click inside both hit areas starts both
			// loads.
			if(PlayAgain.HitTest(Input.mousePosition) )
			{
				if(LevelSelectionManager.sound)
				audio.PlayOneShot(audio_clip);
				
				StartCoroutine(LoadGameAgain(.5f));
			}
		}
	}
	
	public virtual IEnumerator LoadGamePlay(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(0);
	}
	
	public virtual IEnumerator LoadGameAgain(float time)
	{
		yield return new WaitForSeconds(time);
		Application.LoadLevel(Application.loadedLevel);
	}
}
