using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Building blocks for the scene and prefab tables: blank sprites, prefabs served through
/// Resources.Load, and scene objects, with their public Sprite[] fields filled by name.
/// </summary>
public static class Kit
{
	public static Sprite[] Blanks(int n)
	{
		Sprite[] sprites = new Sprite[n];
		for (int i = 0; i < n; i++)
		{
			sprites[i] = Sprite.CreateBlank();
		}
		return sprites;
	}

	public static T SceneObject<T>(string name, params (string field, int count)[] sprites) where T : Component
	{
		FieldInfo[] fields = Fields(typeof(T), sprites);
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().sprite = Sprite.CreateBlank();
		T component = go.AddComponent<T>();
		Fill(component, fields, sprites);
		return component;
	}

	/// <summary>
	/// Registers each prefab of a table, built on its first Resources.Load: an object named after the
	/// path's last part, a SpriteRenderer with a blank sprite unless `renderer` is false, the script
	/// with its Sprite[] fields filled, then `extra`.
	/// </summary>
	public static void Register((string path, Type type, bool renderer, Action<GameObject> extra, (string field, int count)[] sprites)[] prefabs)
	{
		foreach (var p in prefabs)
		{
			FieldInfo[] fields = Fields(p.type, p.sprites);
			EngineHost.RegisterResource(p.path, () =>
			{
				GameObject go = EngineHost.NewPrefab(p.path.Substring(p.path.LastIndexOf('/') + 1));
				if (p.renderer)
				{
					go.AddComponent<SpriteRenderer>().sprite = Sprite.CreateBlank();
				}
				Fill(go.AddComponent(p.type), fields, p.sprites);
				p.extra?.Invoke(go);
				return go;
			});
		}
	}

	// Looked up at registration, so a misspelt field name fails at once.
	static FieldInfo[] Fields(Type type, (string field, int count)[] sprites)
	{
		FieldInfo[] fields = new FieldInfo[sprites.Length];
		for (int i = 0; i < sprites.Length; i++)
		{
			fields[i] = type.GetField(sprites[i].field, BindingFlags.Public | BindingFlags.Instance);
			if (fields[i] == null || fields[i].FieldType != typeof(Sprite[]))
			{
				throw new ArgumentException(type.Name + " has no public Sprite[] field " + sprites[i].field);
			}
		}
		return fields;
	}

	static void Fill(Component component, FieldInfo[] fields, (string field, int count)[] sprites)
	{
		for (int i = 0; i < fields.Length; i++)
		{
			fields[i].SetValue(component, Blanks(sprites[i].count));
		}
	}

	// The orthographic main camera both scenes hold, with the game's CameraPlacement on it.
	public static void MainCamera()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 6.75f;
		cam.AddComponent<CameraPlacement>();
	}
}
