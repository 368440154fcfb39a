/*
 * Win screen: shows a banner ad on start, and both of its buttons play a click and load the scene
 * at build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class YouWinScript : MonoBehaviour
{
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip buttonClip;
    // Start is called before the first frame update
    void Start()
    {
        AdmobManager.instance.ShowBannerView();
    }

    public void ButtonNextPlay()
    {
        PlayAudio();
        SceneManager.LoadScene(2);
    }

    public void ButtonExit()
    {
        PlayAudio();
        SceneManager.LoadScene(2);
    }

    private void PlayAudio()
    {
        audioSource.PlayOneShot(buttonClip);
    }
}
