/*
 * Handles the button offered when the player lacks coins. It checks connectivity with a web
 * request, then either shows a no-internet panel or asks AdmobManager to play a video ad; the
 * panel's OK button hides the panel again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;

public class NotMoneyManager : MonoBehaviour
{

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip buttonClip;

    [SerializeField]
    private GameObject panelNotInternet;
    [SerializeField]
    private Text textCurrent;

    public void ButtonOKNoInternet()
    {
        panelNotInternet.SetActive(false);
    }

    public void ButtonAds()
    {
        PlayAudio();
        StartCoroutine(CheckInternet());
    }

    IEnumerator CheckInternet()
    {
        UnityWebRequest www = UnityWebRequest.Get("https://www.google.com.vn/");
        yield return www.SendWebRequest();

        // A network failure and an HTTP error status both count as offline.
        if (www.isNetworkError || www.isHttpError)
        {
            panelNotInternet.SetActive(true);
        }
        else
        {
            //watch ads

            AdmobManager.instance.ShowVideoAds();
        }

    }

        private void PlayAudio()
        {
            audioSource.PlayOneShot(buttonClip);
        }
}
