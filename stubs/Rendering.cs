// Stand-in for the Unity engine: renderers, sprites, particle systems, cameras and the screen.
// Nothing is drawn; the values are kept for the game to read back.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Sprite : Object
	{
		Sprite() { }

		public Bounds bounds { get; private set; }

		// Host-facing: the placeholder for missing art, 1 x 1 world unit, centred.
		public static Sprite CreateBlank() => new Sprite { name = "Blank", bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)) };
	}

	public class ParticleSystem : Component
	{
		bool emissionEnabled = true;
		float emissionRate = 10f;

		public EmissionModule emission => new EmissionModule(this);

		// Writes through to its system, as in Unity.
		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
			public float rateOverTimeMultiplier { get => system.emissionRate; set => system.emissionRate = value; }
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float aspect => (float)Screen.width / Screen.height;

		// The first live enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.objects)
					if (go.activeInHierarchy && go.tag == "MainCamera")
						foreach (Component c in go.comps)
							if (c is Camera camera && camera.enabled)
								return camera;
				return null;
			}
		}
	}

	public static class SleepTimeout
	{
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}

		internal static void Reset()
		{
			SetResolution(1280, 720, false);
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
}
