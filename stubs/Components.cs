// A stand-in for the Unity engine's components, not the engine: no physics, rendering or sound
// device. The host sets what physics would report (rpm, velocity); a sound that starts prints the
// clip's name, the stand-in's speaker.
using System;

namespace UnityEngine
{
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public bool isKinematic;
		public bool freezeRotation;
		public float mass = 1;
		public float drag;
		public RigidbodyConstraints constraints;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider
	{
		public float rpm;
		public float radius = 0.5f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect { get { return (float) Screen.width / Screen.height; } }

		public static Camera mainCamera
		{
			get { return (Camera) Engine.objects.Find(o => o.tag == "MainCamera")?.GetComponent(typeof(Camera)); }
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		/// <summary>transform.position in viewport units times the screen size, plus pixelInset.</summary>
		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y)); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		float level = 1;

		public float volume { get { return level; } set { level = Math.Clamp(value, 0, 1); } }

		public void Play() { Console.WriteLine("sound: " + clip?.name); }
		public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("sound: " + oneShot?.name); }
		public void Stop() { }
	}
}
