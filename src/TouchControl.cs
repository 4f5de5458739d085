/*
 * Turns screen touches and clicks on GUITexture buttons into static driving state that other
 * scripts can read. Start finds the player car and sizes and places the joystick area according to
 * screen resolution. Each Update first handles clicks on the level-selection and pause buttons. It
 * then clears the RayCastController button flags when nothing is driving. Finally it walks every
 * touch to set moveCar, handbrake and controle_active from those flags and from the on-screen
 * areas.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TouchControl : MonoBehaviour 
{
	public GUITexture Acc;
	public GUITexture brake;
	public GUITexture gear;
	public GUITexture camera_change;
	public GUITexture levelselection;
	public GUITexture pauseButton;

	public Texture forward;
	public Texture reverse;

	public GUITexture joystick_area;
	[System.NonSerialized]
	public static int moveCar;
	[System.NonSerialized]
	public static bool handbrake;
	[System.NonSerialized]
	public static bool controle_active;

	public Car_Controller carControllerScript;
	public Transform carControllerTransform;

	public Transform joystick_area_tran;

	public AudioClip audio_clip;

	[System.NonSerialized]
	public static bool wheelControlActive;


	public void  Awake()
	{
		// Lets Input.touchCount report several simultaneous touches, so pedals and other controls
		// can be held at once.
		Input. multiTouchEnabled = true;
	}

	// Use this for initialization
	public void  Start () 
	{
		// Requires a scene object named Player_car that carries a Car_Controller.
		carControllerTransform=GameObject.Find ("Player_car").transform;
		carControllerScript=(Car_Controller)carControllerTransform.GetComponent(typeof(Car_Controller));

		// Statics outlive scene loads, so each new scene starts idle.
		controle_active = false;
		moveCar = 0;

		wheelControlActive = false;

		// The four blocks run in order and the last matching one wins. For 1280x720 only the third
		// applies, giving position 0.06, 0.065 and a 310 pixel square. A portrait 480x800 matches
		// all four and ends with the small-screen values.
		if(Screen.width>480 ||Screen.height>320)
		{
			if (Screen.width<855 ||Screen.height<481)
			{
				Vector3 pos=joystick_area_tran.transform.position;
				pos.x=0.09f;
				joystick_area_tran.transform.position=pos;
				
				
				pos=joystick_area_tran.transform.position;
				pos.y=0.09f;
				joystick_area_tran.transform.position=pos;
				
				Rect inset=joystick_area.pixelInset;
				inset.width=310;
				joystick_area.pixelInset=inset;
				
				inset=joystick_area.pixelInset;
				inset.height=310;
				joystick_area.pixelInset=inset;
			}
		}
		
		if(Screen.width>854 ||Screen.height>480)
		{
			if (Screen.width<1025 ||Screen.height<601)
			{
				Vector3 pos=joystick_area_tran.transform.position;
				pos.x=0.075f;
				joystick_area_tran.transform.position=pos;
				
				
				pos=joystick_area_tran.transform.position;
				pos.y=0.075f;
				joystick_area_tran.transform.position=pos;
				
				Rect inset=joystick_area.pixelInset;
				inset.width=310;
				joystick_area.pixelInset=inset;
				
				
				inset=joystick_area.pixelInset;
				inset.height=310;
				joystick_area.pixelInset=inset;
				
			}
		}
		
		if(Screen.width>1024 ||Screen.height>600)
		{
			if (Screen.width<1281 ||Screen.height<801)
			{
				Vector3 pos=joystick_area_tran.transform.position;
				pos.x=0.06f;
				joystick_area_tran.transform.position=pos;
				
				
				pos=joystick_area_tran.transform.position;
				pos.y=0.065f;
				joystick_area_tran.transform.position=pos;
				
				Rect inset=joystick_area.pixelInset;
				inset.width=310;
				joystick_area.pixelInset=inset;
				
				inset=joystick_area.pixelInset;
				inset.height=310;
				joystick_area.pixelInset=inset;
				
			}
		}
		
		
		// The smallest screens get a 180 pixel joystick, placed at 0.15, 0.11.
		if(Screen.width<481 ||Screen.height<321)
		{
			Vector3 pos=joystick_area_tran.transform.position;
			pos.x=0.15f;
			joystick_area_tran.transform.position=pos;
			
			
			pos=joystick_area_tran.transform.position;
			pos.y=0.11f;
			joystick_area_tran.transform.position=pos;
			
			Rect inset=joystick_area.pixelInset;
			inset.width=180;
			joystick_area.pixelInset=inset;
			
			
			inset=joystick_area.pixelInset;
			inset.height=180;
			joystick_area.pixelInset=inset;
		}
		
	}
	
	// Update is called once per frame
	public void  Update () 
	{
		
		// Level selection is tested first, so a click inside both rects only triggers the scene
		// load.
		if(Input.GetMouseButtonDown(0))
		{
			if(levelselection.HitTest(Input.mousePosition))
			{
				if(LevelSelectionManager.sound==true)
				{
					this.audio.PlayOneShot(audio_clip);
				}
				// The half-second wait lets the click clip play before scene 2 replaces this one.
				StartCoroutine(LoadGamePlay(0.5f));
			}
			else if(pauseButton.HitTest(Input.mousePosition))
			{
				if(LevelSelectionManager.sound==true)
				{
					this.audio.PlayOneShot(audio_clip);
				}
				PauseScript.isPaused=true;
			}
		}

		// With no drive direction and no wheel input, every button flag is cleared, so the touch
		// loop below sees them false in this frame.
		if(moveCar==0 &&wheelControlActive ==false)
		{
			RayCastController.FWD_Slow_button = false;
			RayCastController.FWD_Half_button = false;
			RayCastController.FWD_Full_button = false;
			RayCastController.REV_Slow_button = false;
			RayCastController.REV_Half_button = false;
			RayCastController.REV_Full_button = false;
			RayCastController.stop_buttn = false;

		}

		// Touches are handled in index order and each can overwrite moveCar, so with several
		// touches the last one decides. If forward and reverse flags are both set, the result is
		// -1.
		for (int i=0; i<Input.touchCount; i++) 
		{
			Touch touch=Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved  || touch.phase == TouchPhase.Stationary) 
			{
				if(RayCastController.FWD_Slow_button||RayCastController.FWD_Half_button||RayCastController.FWD_Full_button)
					moveCar = 1;
				
				if(RayCastController.REV_Slow_button|| RayCastController.REV_Half_button ||RayCastController.REV_Full_button)
					moveCar = -1;
				
				if(RayCastController.stop_buttn)
					handbrake = true;

			}
			else
			{
				// An ended or cancelled touch resets drive and handbrake, even while another
				// finger is still held.
				moveCar = 0;
				handbrake = false;
			}

			if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved  || touch.phase == TouchPhase.Stationary) 
			{


				if(joystick_area.GetScreenRect().Contains(touch.position))
					controle_active=true;

				if(camera_change.GetScreenRect().Contains(touch.position))
					controle_active=true;

				if(levelselection.GetScreenRect().Contains(touch.position))
					controle_active=true;

				if(wheelControlActive)
					controle_active=true;
				
				// Only a new touch outside every control area clears controle_active; a moving
				// touch outside them leaves it unchanged.
				if(touch.phase==TouchPhase.Began)
				{
					if(!joystick_area.GetScreenRect().Contains(touch.position))
						if(!camera_change.GetScreenRect().Contains(touch.position))
							if(!levelselection.GetScreenRect().Contains(touch.position))
								if(!wheelControlActive)
									controle_active=false;
				}
			}
		}
	}

	public IEnumerator LoadGamePlay(float time)
	{
		yield return new WaitForSeconds(time);
		// Loads the scene at build index 2.
		Application.LoadLevel(2);
	}

	public IEnumerator StopMovement(float time)
	{
		yield return new WaitForSeconds(time);
	}

	public IEnumerator StopControls(float time)
	{
		yield return new WaitForSeconds(time);
		// Clears controle_active once the given delay has passed.
		controle_active = false;
	}
}
