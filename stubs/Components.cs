// Stand-in for UnityEngine (rendering, audio and physics components): plain holders of the values the scripts set;
// nothing is drawn, played or simulated.
namespace UnityEngine
{
	public enum RenderMode
	{
		ScreenSpaceCamera,
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;

		/// <summary>A canvas put on the camera is scaled so that its UI units fit the camera's world units (EngineHost.CameraCanvasScale).</summary>
		public RenderMode renderMode
		{
			set { if (value == RenderMode.ScreenSpaceCamera) transform.localScale = Vector3.one * EngineHost.CameraCanvasScale; }
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	/// <summary>Plays nothing; keeps what it was told (isPlaying from Play until Stop).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { }
	}
}
