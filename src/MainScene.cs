/*
 * Main menu: shows a banner ad, toggles and displays the saved sound setting, and starts play or
 * quits, playing a click sound on each button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainScene : MonoBehaviour
{

    [SerializeField]
    private List<Sprite> listImg;

    [SerializeField]
    private Button btnSound;

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip audioClip;

    // Start is called before the first frame update
    void Start()
    {
        AdmobManager.instance.ShowBannerView();
        ReFreshData();
    }

    public void ButtonSound()
    {
        // Flips the stored setting between 0 (off) and 1 (on), then refreshes the icon and the
        // volume.
        if (Database.instance.GetAllowSound() == 0)
        {
            Database.instance.SetAllowSound(1);
        }
        else
        {
            Database.instance.SetAllowSound(0);
        }
        ReFreshData();
    }

    public void GamePlay()
    {
        PlayAudio();
        // Build index 2 is the scene the other menus also return to.
        SceneManager.LoadScene(2);
    }

    public void Exit()
    {
        PlayAudio();
        Application.Quit();
    }

    private void ReFreshData()
    {
        if (Database.instance.GetAllowSound() == 0)
        {
            // listImg[0] is the icon for sound off and listImg[1] the icon for sound on, so the
            // list needs at least two sprites.
            btnSound.GetComponent<Image>().sprite = listImg[0];
        }
        else
        {
            btnSound.GetComponent<Image>().sprite = listImg[1];
        }

        // Applies the setting to all audio through AudioListener.
        if (Database.instance.GetAllowSound() == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    private void PlayAudio()
    {
        audioSource.PlayOneShot(audioClip);
    }
}
