// A plain stand-in for Unity 4's built-in components and assets: cameras, bodies, colliders,
// sound, animation and rendering, holding what the game sets. There is no renderer, no physics
// solver and no sound: a non-kinematic body moves by its velocity each frame, and contacts come
// from the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		// Perspective projection from the camera's pose, its field of view and the screen's
		// aspect; z is the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * local.z;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3(0.5f + local.x / (2 * halfWidth), 0.5f + local.y / (2 * halfHeight), local.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1f;

		// Unity's default force mode over one physics step.
		public void AddForce(Vector3 force) { velocity += force / mass * 0.02f; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
	}

	public class BoxCollider : Collider
	{
	}

	public class Collision
	{
		public readonly Collider collider;

		public Collision(Collider collider) { this.collider = collider; }

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class AudioClip : Object
	{
	}

	// Playing lasts until Stop: there is no sound to end.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool playing;

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUIText : Component
	{
		public string text;
	}
}
