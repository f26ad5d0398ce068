// Stand-in for the Unity engine's built-in components: they hold the state that the scripts set;
// text that a player would read is printed when it is set.
namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material { public Texture mainTexture; }
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Collider : Component { public bool enabled = true; }

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) { gameObject = other; }
		public Collider collider { get { return gameObject.collider; } }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public string clip = "";
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void CrossFade(string animation) { clip = animation; isPlaying = true; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute, isPlaying;
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class GUIText : Behaviour
	{
		string _text;
		public string text { get { return _text; } set { _text = value; Engine.Print(name + ": " + value); } }
	}

	public class TextMesh : Component
	{
		string _text;
		public string text { get { return _text; } set { _text = value; Engine.Print(name + ": " + value); } }
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { GameObject go = Engine.objects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy); return go ? go.GetComponent<Camera>() : null; } }

		/// <summary>A plain projection looking along z: one world unit is one pixel from the screen's middle.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = position - transform.position;
			return new Vector3(p.x + Screen.width / 2, p.y + Screen.height / 2, p.z);
		}
	}
}
