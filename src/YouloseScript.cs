/*
 * Lose screen: shows a banner ad on start. Play again removes the banner and loads build index 3,
 * while exit loads build index 2, each with a click sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class YouloseScript : MonoBehaviour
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

    public void ButtonPlayAgain()
    {
        AdmobManager.instance.DestroyBanerView();
        PlayAudio();
        SceneManager.LoadScene(3);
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
