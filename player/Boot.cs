using UnityEngine;

/// <summary>
/// The project settings, scenes and prefabs that the engine's editor would hold, registered once.
/// </summary>
public static class Boot
{
	static bool setUp = false;

	public static void Setup()
	{
		if (setUp)
		{
			return;
		}
		setUp = true;
		LayerMask.Define("platforms", 8);
		IntroScene.Register();
		Level01Scene.Register();
	}

	public static void Start()
	{
		EngineHost.LoadScene("IntroScreen");
	}
}
