/*
 * Opens and closes the pause panel through its animator, resumes game time on continue, and loads
 * scene 2 on exit, playing a click sound for each button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseScripts : MonoBehaviour
{
    private Animator myAnim;

    [SerializeField]
    private GameObject pauseMenu;

    [SerializeField]
    private AudioClip buttonClip;
    [SerializeField]
    private AudioSource audioSource;

    private void Awake()
    {
        myAnim = GetComponent<Animator>();
    }

    public void OpenMenu()
    {
        myAnim.Play("OpenPause");
    }

    public void ButtonContinue()
    {
        PlayAudio();
        AdmobManager.instance.DestroyBanerView();
        // Time scale must be restored first, because WaitForSeconds in CloseMenuPause runs on
        // scaled time and would not finish while time is frozen.
        Time.timeScale = 1;
        myAnim.Play("ClosePause");
        StartCoroutine(CloseMenuPause());
    }

    IEnumerator CloseMenuPause()
    {
        // The panel is hidden only after 0.4 s, so the close animation can play.
        yield return new WaitForSeconds(0.4f);
        pauseMenu.SetActive(false);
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
