using UnityEngine;

/// <summary>
/// Persistent singleton that plays the background music on its AudioSource.
/// </summary>
public class BGSounds : MonoBehaviour
{
    public static BGSounds instance;

    private AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        MakeInstance();
    }

    private void MakeInstance()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// true plays the music unless it is already playing, so it goes on across scenes; false stops it.
    /// </summary>
    public void SetBGSounds(bool play)
    {
        if (play)
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }
        else
        {
            audioSource.Stop();
        }
    }
}
