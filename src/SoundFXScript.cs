using UnityEngine;

/// <summary>
/// Base of the sound-effect scripts. Each sits on a sound prefab that PersistentLocalScript
/// instantiates once, and plays through the AudioSource on its own object via its static Instance.
/// </summary>
public abstract class SoundFXScript<T> : MonoBehaviour where T : SoundFXScript<T>
{
	public static T Instance;

	private AudioSource source;

	void Awake()
	{
		if (Instance == null)
			Instance = (T)this;
		else if (Instance != this)
			Destroy(gameObject);

		if (Instance == this)
		{
			// PersistentLocalScript does not keep the sound objects it creates, so each keeps itself.
			DontDestroyOnLoad(gameObject);
			source = GetComponent<AudioSource>();
		}
	}

	public void PlaySound(float pitch)
	{
		source.pitch = pitch;
		source.Play();
	}

	public void StopSound()
	{
		source.Stop();
	}

	public bool isSoundPlaying()
	{
		return source.isPlaying;
	}
}
