/*
 * Keeps the player's health, mirrors it on a slider and runs the death sequence once it reaches
 * zero. AddDamge lowers it only while PlayerController reports the player unprotected, grounded
 * and not using a skill, and Addblood raises it up to maxHealth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {

    [SerializeField]
    private GameObject effectBlood;
    [SerializeField]
    private GameObject effectAddBlood;
    public float currentHealth;
    [SerializeField]
    private float maxHealth;
    [SerializeField]
    private Slider sliderHealth;

    [SerializeField]
    private AudioClip buffHPClip;

    private PlayerController playerController;

    [SerializeField]
    private GameObject menuYouDie;

    bool isDie;

    private void Awake()
    {
        playerController = GetComponent<PlayerController>();
        isDie = false;


    }

    void Start () {
        currentHealth = maxHealth;

        sliderHealth.maxValue = maxHealth;
        sliderHealth.minValue = 0;
        sliderHealth.value = maxHealth;
    }
	
	void Update () {

        // isDie makes the death sequence start once, even though health stays at or below zero on
        // later frames.
        if(currentHealth <= 0 && isDie == false)
        {
            isDie = true;
            StartCoroutine(PlayerDie());
        }

        sliderHealth.value = currentHealth;
	}

    IEnumerator PlayerDie()
    {

        GameObject.FindGameObjectWithTag("LevelController").GetComponent<AudioSource>().mute = true;
        playerController.Die();



        // The wait runs in scaled time before timeScale is set to 0, so it still completes.
        yield return new WaitForSeconds(1.5f);
        menuYouDie.SetActive(true);
        Time.timeScale = 0;

    }

    public void AddDamge(float damge, float huong)
    {
        if(playerController.protect == false && playerController.isGround == true
            && playerController.isSkill == false && currentHealth > 0)
        {
            playerController.Hurt(huong);
            Instantiate(effectBlood, transform.position, Quaternion.Euler(new Vector3(0, huong, 0)));
            currentHealth -= damge;

        }


    }

    public void Addblood(float blood)
    {
        // The heal effect spawns 0.2 units behind the facing direction and 1 unit below the
        // player.
        float huong = 0;
        if (playerController.facingRight)
        {
            huong = -0.2f;
        }
        else{
            huong = 0.2f;
        }
        Instantiate(effectAddBlood, transform.position + new Vector3(huong, -1, 0), Quaternion.identity);

        playerController.PlayAudio(buffHPClip);

        currentHealth += blood;
        // Clamps overhealing: with maxHealth 3000 and 2500 health, adding 1000 gives 3500, which
        // is then set to 3000.
        if (currentHealth >= maxHealth)
        {
            currentHealth = maxHealth;
        }
    }


}
