/*
 * Runs the level's outcome for the player car. Four static corner flags, cleared in Awake and set
 * by trigger scripts such as Bottom_left, mark a finished park once all four are true. Failing
 * that, a crash flagged by CollisionCheck, then Timer.timeup, then PauseScript.isPaused decide
 * which screen shows, in that priority. Any end screen disables Car_Controller, freezes its body,
 * stops the music and engine loops and hides the mirror objects. Start adds four AudioSources to
 * the main camera, and Update raises or lowers the engine loop's volume from touches on the
 * accelerator texture.
 */
using System;
using UnityEngine;

[Serializable]
public class Car_parked : MonoBehaviour
{
	/// <summary>
	/// Set to false while an end screen is active and to true otherwise, at the end of every
	/// Update.
	/// </summary>
	[NonSerialized] public static bool cameracontrol = true;
	[NonSerialized] public static bool _lefttop;
	[NonSerialized] public static bool _leftbottom;
	[NonSerialized] public static bool _righttop; 
	[NonSerialized] public static bool _rightbottom;
	public bool _collision;
	public GameObject wheel_controller;
	public GameObject wheel_control_arrow;
	public GameObject winscreen;
	public GameObject losescreen;
	public GameObject timeupscreen;
	public GameObject congscreen;
	public GameObject pausescreen;
	public GameObject control;
	public int		  last_level 		= 22; 
	public GameObject timer;
	public GameObject parkingTarger;
	public AudioSource audio_source;
	public AudioSource audio_source1;
	public AudioSource audio_source2;
	public AudioSource audio_source3;
	
	public AudioClip car_start;
	public AudioClip car_crash_clip;
	public AudioClip BG_clip;
	public AudioClip Acc;
	public GUITexture _Acc;
	public GameObject mirrorFrame;
	public GameObject driverBackCamera;
	
	public bool test;
	
	public virtual void Awake()
	{
		Input.multiTouchEnabled = true;
		// Static fields keep their values across scene loads, so without this reset a reloaded
		// level could start already counted as parked.
		_lefttop 	 = false;
		_leftbottom  = false;
		_righttop    = false;
		_rightbottom = false;
	}
	
	public virtual void Start()
	{
		// The sources are added to the main camera's object, not the car. This one plays the start
		// clip once, source 1 the crash, source 2 the looping background and source 3 the looping
		// engine sound.
		audio_source               	  = (AudioSource) Camera.mainCamera.gameObject.AddComponent(typeof(AudioSource));
		audio_source.clip          	  = car_start;
		audio_source.playOnAwake   	  = false;
		audio_source.volume        	  = 0.7f;
		
		audio_source1             	  = (AudioSource)  Camera.mainCamera.gameObject.AddComponent(typeof(AudioSource));
		audio_source1.clip         	  = car_crash_clip;
		audio_source1.playOnAwake     = false;
		
		
		audio_source2          		  = (AudioSource)  Camera.mainCamera.gameObject.AddComponent(typeof(AudioSource));
		audio_source2.clip       	  = BG_clip;
		audio_source2.playOnAwake     = false; 
		audio_source2.loop 		 	  = true;
		audio_source2.volume        	  = 0.7f;
		
		audio_source3              	  = (AudioSource)  Camera.mainCamera.gameObject.AddComponent(typeof(AudioSource));
		audio_source3.clip        	  = Acc;
		audio_source3.playOnAwake  	  = false;
		audio_source3.loop        	  = true;
		// The engine loop starts silent, and only touches on the accelerator raise it.
		audio_source3.volume       	  = 0;
		
		wheel_controller.active       = true;
		wheel_control_arrow.active    = true;
		control.active     			  = true;
		timer.active       			  = true;
		losescreen.active  			  = false;
		winscreen.active   			  = false;
		timeupscreen.active		 	  = false;
		congscreen.active  			  = false;
		pausescreen.active 			  = false;
		
		// With sound off none of the sources start, and later Stop calls have nothing to stop.
		if(LevelSelectionManager.sound)
		{
		audio_source.PlayOneShot(car_start);
		audio_source2.Play();
		audio_source3.Play();
		}
		
		// These lookups replace any inspector values, and MakeGameObjects uses both.
		mirrorFrame = GameObject.Find("Mirror_Frame");
		driverBackCamera = transform.FindChild("Driver_Back_Camera").gameObject;
	}
	
	
	public virtual void Update()
	{
		bool accelerating = false;
		for (var i = 0; i < Input.touchCount; ++i)
		{	
		     Touch touch = Input.GetTouch(i);
			 // A finger sliding on the accelerator is in the Moved phase, so it does not count,
			 // and that frame lowers the volume instead.
			 if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary)
		     {
			         	// Each touch held on the accelerator raises the hum by 0.25, capped at
			         	// 0.95; it drops by 0.25 each frame the accelerator is not held.
			         	if(_Acc.GetScreenRect().Contains(touch.position))
						{
						accelerating = true;
						audio_source3.volume = audio_source3.volume + 0.25f;
						if(audio_source3.volume > 0.95f)
						audio_source3.volume = 0.95f;
						}
		     }
		}
		if(!accelerating)
		audio_source3.volume = audio_source3.volume - 0.25f;	
		if(audio_source3.volume == 0)
		{
			audio_source3.volume = 0;
		}
		
		// The else-if order makes a finished park win over a crash, time-up or pause in the same
		// frame.
		if( Car_parked._leftbottom && Car_parked._lefttop && Car_parked._righttop && Car_parked._rightbottom )
		{
			control.active     = false;
			losescreen.active  = false;
			timeupscreen.active= false;
			pausescreen.active = false;
			
			// On the scene whose build index equals last_level (22 by default), the congratulation
			// screen replaces the normal win screen.
			if(last_level == Application.loadedLevel)
			{
			congscreen.active  = true;
			winscreen.active   = false;
			}
			else
			{
			winscreen.active   = true;
			congscreen.active  = false;
			}
			
			LevelManager.current_level = PlayerData.getLevelMode(Application.loadedLevel);
			// Saved progress changes only when PlayerData.getLevel() equals the loaded scene's
			// index; winning any other scene leaves it unchanged.
			if(PlayerData.getLevel() == Application.loadedLevel)
			{
				Debug.Log("Hi value ");
				PlayerData.SetLevel(PlayerData.getCurrentLevel( PlayerData.getCurrentNextLevel( LevelManager.current_level)) );
			}
			
			
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).enabled = false;
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).RigidbodyKinematic(true);
		}
		
		else if( _collision)
		{
			// A crash shows the lose screen and, like a win or a time-up, disables Car_Controller
			// and makes its body kinematic.
			control.active      = false;
			losescreen.active   = true;
			winscreen.active    = false;
			timeupscreen.active	= false;
			pausescreen.active  = false;
			
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).enabled = false;
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).RigidbodyKinematic(true);
		}
		
		else if (Timer.timeup)
		{
			control.active    	= false;
			losescreen.active 	= false;
			winscreen.active  	= false;
			pausescreen.active 	= false;
			timeupscreen.active	= true;
			
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).enabled = false;
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).RigidbodyKinematic(true);
		}
		
		else if(PauseScript.isPaused)
		{
			// Pause hides the controls and the steering wheel but leaves Car_Controller enabled.
			control.active     = false;
			losescreen.active  = false;
			winscreen.active   = false;
			timeupscreen.active= false;
			pausescreen.active = true;
			wheel_controller.active 		    = false;
			wheel_control_arrow.active 		    = false;
		}
		
		else
		{
			control.active     			 = true;
			losescreen.active  			 = false;
			winscreen.active   			 = false;
			timeupscreen.active		 	 = false;
			wheel_controller.active 		    = true;
			wheel_control_arrow.active 		    = true;
			// Once Restart or Menu has been clicked, the pause screen is left showing during the
			// half-second wait before the scene load.
			if(!PauseMenuScreen.restartClicked)
			pausescreen.active 			 = false;
		}
		
		// This check runs every frame after the state chain, so while any end screen is active,
		// each frame resets moveCar to 0, hides the timer and wheel, and stops the loops again.
		if( losescreen.active || winscreen.active || timeupscreen.active || congscreen.active )
		{
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).enabled = false;
			((Car_Controller) transform.GetComponent(typeof(Car_Controller))).RigidbodyKinematic(true);
			TouchControl.moveCar = 0;
			cameracontrol        = false;
			timer.active		 = false;
			wheel_controller.active 		    = false;
			wheel_control_arrow.active 		    = false;
			
			audio_source2.Stop();
			audio_source3.Stop();
			
			// Hides the mirror frame and rear camera; Update never turns them back on.
			MakeGameObjects(false);

		}
			
		else
		{
			cameracontrol = true;
			timer.active  = true;		
		}
	}
	
	public virtual void OnCollisionEnter(Collision collision)
	{
		CollisionCheck(collision);
	}
	
	public virtual void CollisionCheck(Collision collision )
	{
		// Only contacts tagged Collision set the flag; any other contact clears it, and Update
		// shows the lose screen only while it is set.
		if(collision.gameObject.tag == "Collision")
		{
			if(LevelSelectionManager.sound)
			{
			audio_source2.Stop();
			audio_source3.Stop();
				// The crash clip is skipped once the win screen is up, so touching an obstacle
				// after parking stays silent.
				if(!winscreen.active)
				audio_source1.PlayOneShot(car_crash_clip);
			}
			
			_collision      = true;
		}
		else
		_collision      = false;
	}

	public virtual void MakeGameObjects(bool isActive)
	{
		mirrorFrame.SetActive(isActive);
		driverBackCamera.SetActive(isActive);
	}
}
