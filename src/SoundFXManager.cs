using UnityEngine;

/// <summary>
/// Plays one-shot sound effects through a single AudioSource. The instance is set in Awake, so it
/// is reachable once the root scope prefab has been instantiated.
/// </summary>
public class SoundFXManager : MonoBehaviour
{
    public static SoundFXManager instance;

    [SerializeField] private AudioSource _audioSource;

    private void Awake() =>
        instance = this;

    public void PlayFX(AudioClip clip, float volume) =>
        _audioSource.PlayOneShot(clip, volume);
}
