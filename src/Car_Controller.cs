/*
 * Drives a four-wheeled car through WheelColliders. Each physics step it reads throttle from
 * TouchControl and steering from a SteeringControl joystick, sets motor and brake torque on the
 * rear wheels and the steer angle on the front wheels, then spins and turns the wheel meshes to
 * match. The rigidbody stays kinematic until TouchControl.controle_active is true; while controls
 * are inactive, the body gains drag and freezes again. The static maxtorque is overwritten by
 * whichever RayCastController speed-button flags are set. Awake picks the body material from
 * Slider.car_apply_texture, and Start resets torque, the speed limits and the mass.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class Car_Controller : MonoBehaviour
{
	public WheelCollider wheel_FL;
	public WheelCollider wheel_FR;
	public WheelCollider wheel_RL1;
	public WheelCollider wheel_RR1;
	public Transform wheel_FL_Trans;
	public Transform wheel_FR_Trans;
	public Transform wheel_RL1_Trans;
	public Transform wheel_RR1_Trans;
	public float lowestSpeedAtspeed = 30;
	public float lowspeedsteerangle = 35;
	public float highspeedsteerangle = 15;
	public float deceleration = 40;
	[NonSerialized]   public static int maxtorque = 40;
	[NonSerialized]   public static float currentspeed;
	public float topspeed = 50;
	public float maxreversespeed = 25;
	public bool braked;
	public float maxBrakeTorque = 100f;
	public GUITexture joystickControl;
	public GUITexture Acc;
	public Material car1_D_texture;
	public Material car2_D_texture;
	public Material car3_D_texture;
	public Material car4_D_texture;
	public GameObject car_body;
	
	public virtual void Awake()
	{
		// Only the y component of the centre of mass is replaced; x and z keep the values the
		// rigidbody computed.
		float lowerHeight = -0.9f;
		Vector3 masscenter = this.rigidbody.centerOfMass;
		masscenter.y = lowerHeight;
		this.rigidbody.centerOfMass = masscenter;
		
		// Any value other than 1 to 4 leaves the body with the material it already has.
		if(Slider.car_apply_texture == 1)
		car_body.renderer.material = car1_D_texture;
		else if(Slider.car_apply_texture == 2)
		{
		    car_body.renderer.material = car2_D_texture;
		}
		else if(Slider.car_apply_texture == 3)
		{
		    car_body.renderer.material = car3_D_texture;
		}
		else if(Slider.car_apply_texture == 4)
		{
		    car_body.renderer.material = car4_D_texture;
		}
	}
	
	public virtual void Start()
	{
		// These values overwrite the inspector values. maxtorque is static, so every
		// Car_Controller shares it, and the button checks in FixedUpdate later replace this 20.
		maxtorque         = 20;
		topspeed 		  = 50;
		maxreversespeed   = 10;
		// The car starts frozen; FixedUpdate releases it once TouchControl.controle_active is
		// true.
		transform.rigidbody.isKinematic = true;
		transform.rigidbody.mass 		= 1030;
	}
	
	public virtual void FixedUpdate()
	{
		Controle();
		// Handbrake runs after Controle, so when braked, its zero motor torque and maxBrakeTorque
		// override what ForAndroidDevice just set on the rear wheels.
		Handbrake();
		
		if(!transform.rigidbody.isKinematic)
		{
		// rpm/60 gives revolutions per second, times 360 gives degrees per second, and times
		// deltaTime gives this step's angle; for example 120 rpm with a 0.02 s step turns the mesh
		// 2*360*0.02 = 14.4 degrees.
		wheel_FL_Trans.Rotate(wheel_FL.rpm/60*360*Time.deltaTime,0,0);
		wheel_FR_Trans.Rotate(wheel_FR.rpm/60*360*Time.deltaTime,0,0);
		wheel_RL1_Trans.Rotate(wheel_RL1.rpm/60*360*Time.deltaTime,0,0);
		wheel_RR1_Trans.Rotate(wheel_RR1.rpm/60*360*Time.deltaTime,0,0);
		}
		else if(transform.rigidbody.isKinematic)
		{
		wheel_FL_Trans.Rotate(Vector3.zero);
		wheel_FR_Trans.Rotate(Vector3.zero);
		wheel_RL1_Trans.Rotate(Vector3.zero);
		wheel_RR1_Trans.Rotate(Vector3.zero);
		}
		
		Vector3 wheel_FL_Eulers = wheel_FL_Trans.localEulerAngles;
		// Yaw is set from the collider's steer angle minus the current z angle, which keeps the x
		// spin applied by Rotate.
		wheel_FL_Eulers.y = wheel_FL.steerAngle - wheel_FL_Trans.localEulerAngles.z;
		wheel_FL_Trans.localEulerAngles = wheel_FL_Eulers;
		
		Vector3 wheel_FR_Eulers = wheel_FR_Trans.localEulerAngles;
		wheel_FR_Eulers.y = wheel_FR.steerAngle - wheel_FR_Trans.localEulerAngles.z;
		wheel_FR_Trans.localEulerAngles = wheel_FR_Eulers;
		
		if(TouchControl.controle_active == false)
		{
			// While controls are inactive, drag grows by 0.001 per step, so starting from 0.8 it
			// passes 20 after about 19,200 steps; it then jumps to 50 and the body turns
			// kinematic.
			transform.rigidbody.drag += 0.001f;
			if(transform.rigidbody.drag > 20)
			{
				transform.rigidbody.drag         = 50;
				transform.rigidbody.isKinematic  = true;
			}
		}
		else
		{
			transform.rigidbody.isKinematic = false;
			transform.rigidbody.drag        = 0.8f;
		}
		
		// The checks run in this order, so when several flags are true the last true one wins; for
		// example FWD_Full and REV_Full together give 19.
		if(RayCastController.FWD_Slow_button)
		{
		   	maxtorque = 16;
		}
		if(RayCastController.REV_Slow_button)
		{
			maxtorque = 15;
		}
		if(RayCastController.FWD_Half_button)
		{
		   	maxtorque = 19;
		}
		if(RayCastController.REV_Half_button)
		{
			maxtorque = 17;
		}
		if(RayCastController.FWD_Full_button)
		{
		   	maxtorque = 22;
		}
		if(RayCastController.REV_Full_button)
		{
			maxtorque = 19;
		}
	}
	
	public virtual void Update()
	{
		// Runs every frame and replaces any other constraints with only the Y-rotation freeze.
		this.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
	}
	
	public virtual void Controle()
	{
		ForAndroidDevice();
		
	}
	public virtual void Handbrake()
	{
		// Braking affects only the rear wheels. When the brake is released, brakeTorque stays at
		// whatever ForAndroidDevice set this step.
		if( Input.GetButton("Jump")||TouchControl.handbrake )
			braked = true;
		else
			braked = false;
		
		if( braked )
		{
			wheel_RL1.brakeTorque = maxBrakeTorque;
			wheel_RR1.brakeTorque = maxBrakeTorque;
			wheel_RL1.motorTorque = 0; 
			wheel_RR1.motorTorque = 0;
		}
	}
	public virtual void RigidbodyKinematic(bool isKinematic)
	{
		transform.rigidbody.isKinematic = isKinematic;
	}
	
	/// <summary>
	/// Waits the given seconds, then freezes the body; ForUnityEditor starts it whenever UpArrow is
	/// not held.
	/// </summary>
	public virtual IEnumerator StopMovement(float time)
	{
		yield return new WaitForSeconds(time);
		transform.rigidbody.isKinematic = true;
	}
	
	public virtual void ForAndroidDevice()
	{
		// Circumference 2πr times rpm gives metres per minute, times 60 gives metres per hour, and
		// /1000 gives km/h; for example r = 0.4 at 300 rpm gives about 45.2. The value is negative
		// when the wheel turns backward.
		currentspeed = 2*Mathf.PI*wheel_RL1.radius*wheel_RL1.rpm*60/1000; 
		
		// At or past either speed limit, drive torque is cut and the car coasts. Otherwise the
		// torque is maxtorque scaled by TouchControl.moveCar.
		if(currentspeed >= topspeed || currentspeed <= -maxreversespeed)
		{
			wheel_RL1.motorTorque = 0;
			wheel_RR1.motorTorque = 0;
		}
		else
		{
			wheel_RL1.motorTorque = maxtorque * TouchControl.moveCar;
			wheel_RR1.motorTorque = maxtorque * TouchControl.moveCar;
		}
		
		
		// Mathf.Lerp clamps speedFactor to 0..1, so the steer limit falls from 35 at rest to 15 at
		// a speed of 30 or more; at 15, the factor 0.5 gives 35+(15-35)*0.5 = 25 degrees.
		float speedFactor  = this.rigidbody.velocity.magnitude/lowestSpeedAtspeed;
		float Steeranglefactor = Mathf.Lerp(lowspeedsteerangle,highspeedsteerangle,speedFactor);
		Steeranglefactor  *= ((SteeringControl) joystickControl.GetComponent(typeof(SteeringControl))).x;
		
		wheel_FL.steerAngle = Steeranglefactor;
		wheel_FR.steerAngle = Steeranglefactor;
		
		if(Steeranglefactor != 0 )
		{
		// Any nonzero steering frees rotation and makes the body dynamic, even while controls are
		// inactive.
		transform.rigidbody.freezeRotation = false;	
		transform.rigidbody.isKinematic = false;
		}
		//Deceleration
				
		if(TouchControl.moveCar == 0 )
		{
			// With no throttle, deceleration acts as a brake torque on the rear wheels; any
			// throttle releases them.
			wheel_RL1.brakeTorque = deceleration;
			wheel_RR1.brakeTorque = deceleration;
		}
		
		else
		{
			wheel_RL1.brakeTorque = 0;
			wheel_RR1.brakeTorque = 0;
		}
		
		PizzaCarContainer();
	}	
	
	public virtual void ForUnityEditor()
	{
		currentspeed = 2*Mathf.PI*wheel_RL1.radius*wheel_RL1.rpm*60/1000;
		
		// Rounding happens before the limit check, so 49.6 counts as 50 and cuts torque at a
		// topspeed of 50.
		currentspeed = Mathf.Round(currentspeed);
		
		if(currentspeed >= topspeed || currentspeed <= -maxreversespeed)
		{
			wheel_RL1.motorTorque = 0;
			wheel_RR1.motorTorque = 0;
		}
		else
		{
			wheel_RL1.motorTorque = maxtorque * TouchControl.moveCar;
			wheel_RR1.motorTorque = maxtorque * TouchControl.moveCar;
		}
		
		
		float speedFactor  = this.rigidbody.velocity.magnitude/lowestSpeedAtspeed;
		float Steeranglefactor = Mathf.Lerp(lowspeedsteerangle,highspeedsteerangle,speedFactor);
		Steeranglefactor  *= Input.GetAxis("Horizontal");
		
		wheel_FL.steerAngle = Steeranglefactor;
		wheel_FR.steerAngle = Steeranglefactor;
		
		if(Input.GetKey(KeyCode.UpArrow))
		{
			// UpArrow stands in for the touch throttle by writing TouchControl's shared state
			// directly.
			TouchControl.controle_active = true;
			transform.rigidbody.isKinematic = false;
			TouchControl.moveCar = 1; 
		}
		else
		{
			TouchControl.controle_active = false;
			// Every step without UpArrow starts another coroutine, which freezes the body 2
			// seconds later.
			StartCoroutine(StopMovement(2.0f));
			TouchControl.moveCar = 0;
		}
		
	   
		//Deceleration
		
		if(Input.GetAxis("Horizontal")!=0) 
		transform.rigidbody.freezeRotation = false;
		
		if(TouchControl.moveCar == 0 )
		{
			wheel_RL1.brakeTorque = deceleration;
			wheel_RR1.brakeTorque = deceleration;
		}
		
		else
		{
			wheel_RL1.brakeTorque = 0;
			wheel_RR1.brakeTorque = 0;
		}
		
		PizzaCarContainer();
	}
	
	public virtual void PizzaCarContainer()
	{
	}
}
