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

	/// <summary>Registers `path`; the prefab itself is built on its first Resources.Load, so this returns null.</summary>
	public static GameObject Prefab<T>(string path, params (string field, int count)[] sprites) where T : Component
	{
		Register(path, typeof(T), true, null, sprites);
		return null;
	}

	public static void Prefab<T>(string path, Action<GameObject> extra, params (string field, int count)[] sprites) where T : Component
	{
		Register(path, typeof(T), true, extra, sprites);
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

	/// <summary>The untyped core of Prefab: `renderer` false leaves out the SpriteRenderer.</summary>
	internal static void Register(string path, Type type, bool renderer, Action<GameObject> extra, (string field, int count)[] sprites)
	{
		FieldInfo[] fields = Fields(type, sprites);
		EngineHost.RegisterResource(path, () =>
		{
			GameObject go = EngineHost.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
			if (renderer)
			{
				go.AddComponent<SpriteRenderer>().sprite = Sprite.CreateBlank();
			}
			Fill(go.AddComponent(type), fields, sprites);
			extra?.Invoke(go);
			return go;
		});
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
