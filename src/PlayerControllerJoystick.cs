/*
 * Drives the in-game HUD and touch buttons for the player on the same GameObject. Each frame it
 * runs the skill cooldown and copies item, coin and skill counts and the sound setting from
 * Database into the UI and AudioListener. Button handlers check that the player is alive, call
 * PlayerController or PlayerHealth, spend items through Database and briefly enlarge the pressed
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControllerJoystick : MonoBehaviour
{
    private PlayerController playerController;
    private PlayerHealth playerHealth;

    [SerializeField]
    private Image imgSkill;
    [SerializeField]
    private float waitTime;
    [SerializeField]
    private Text txtBigBlood;
    [SerializeField]
    private Text txtSmallBlood;
    [SerializeField]
    private Text txtCoin;
    [SerializeField]
    private Text txtSkill;
    [SerializeField]
    private GameObject pauseMenu;

    [SerializeField]
    private GameObject effectSkillDone;
    [SerializeField]
    private Button btnAttack;
    [SerializeField]
    private Button btnSuperPunch;
    [SerializeField]
    private Button btnProtect;

    [SerializeField]
    private List<Sprite> listImg;
    [SerializeField]
    private Button btnSound;

    private void Start()
    {
        playerController = GetComponent<PlayerController>();
        playerHealth = GetComponent<PlayerHealth>();

        effectSkillDone.SetActive(false);
        RefreshData();
    }
    private void Update()
    {


        // The cooldown only runs while at least one skill charge remains; fillAmount falls from 1
        // to 0 in waitTime seconds, e.g. waitTime 4 removes 0.25 per second, and the ready effect
        // shows once it reaches 0.
        if(Database.instance.GetSkill() > 0)
        {
            if(imgSkill.fillAmount > 0)
            {
                effectSkillDone.SetActive(false);
                imgSkill.fillAmount -= 1 / waitTime * Time.deltaTime;
            }
            else
            {
                // Snaps any negative overshoot from the last decrement back to exactly 0.
                imgSkill.fillAmount = 0;
                effectSkillDone.SetActive(true);
            }
        }else
        {
            effectSkillDone.SetActive(false);
        }
        RefreshData();

    }

    public void ButtonSound()
    {
        // The sound setting is a 0/1 toggle; RefreshData turns it into the button sprite and the
        // global volume on the next frame.
        if(Database.instance.GetAllowSound() == 0)
        {
            Database.instance.SetAllowSound(1);
        }else
        {
            Database.instance.SetAllowSound(0);
        }
    }


    void RefreshData()
    {
        txtBigBlood.text = Database.instance.GetBigBlood().ToString();
        txtSmallBlood.text = Database.instance.GetSmallBlood().ToString();
        txtCoin.text = Database.instance.GetCoin().ToString();
        txtSkill.text = Database.instance.GetSkill().ToString();

        if(Database.instance.GetAllowSound() == 0)
        {
            // listImg needs at least two sprites: index 0 for sound off, index 1 for sound on.
            btnSound.GetComponent<Image>().sprite = listImg[0];
        }
        else
        {
            btnSound.GetComponent<Image>().sprite = listImg[1];
        }

        if(Database.instance.GetAllowSound() == 0)
        {
            AudioListener.volume = 0;
        }else
        {
            AudioListener.volume = 1;
        }
    }


    public void Attack()
    {
        if(playerHealth.currentHealth > 0)
        {
            playerController.OnClick();
            StartCoroutine(ResizeButton(btnAttack));

        }
    }

    public void SuperPunch()
    {
        if (playerHealth.currentHealth > 0)
        {
            playerController.SuperPunch1();
            StartCoroutine(ResizeButton(btnSuperPunch));
        }
    }

    public void Protect()
    {
        if (playerHealth.currentHealth > 0)
        {
            playerController.Protect1();
            StartCoroutine(ResizeButton(btnProtect));
        }
    }

    public void Skill()
    {
        // The skill fires only when the cooldown is empty, a charge is left, and the player is
        // alive, grounded, idle, still and not hurt; it then spends one charge and restarts the
        // cooldown at full.
        if(imgSkill.fillAmount <= 0 && Database.instance.GetSkill() > 0 &&
            playerHealth.currentHealth > 0 && playerController.isGround &&
            playerController.action == false && playerController.moveX == 0 && playerController.isHurt == false)
        {
            playerController.Skill1();
            Database.instance.SetSkill(-1);
            imgSkill.fillAmount = 1;
        }
            
    }


    public void BigBlood()
    {
        if(Database.instance.GetBigBlood() > 0  && playerHealth.currentHealth > 0)
        {
            Database.instance.SetBigBlood(-1);
            // Addblood caps health at its maximum, so part of this 2000 is lost when the player is
            // near full health.
            playerHealth.Addblood(2000);
        }

    }

    public void SmallBlood()
    {
        if(Database.instance.GetSmallBlood() > 0  && playerHealth.currentHealth > 0)
        {
            Database.instance.SetSmallBlood(-1);
            playerHealth.Addblood(1000);
        }
    }

    public void PauseGame()
    {
        AdmobManager.instance.ShowBannerView();
        pauseMenu.SetActive(true);
        // GameObject.Find only returns active objects, so the pause menu is activated before the
        // PanelPause lookup.
        Time.timeScale = 0;

        GameObject.Find("PanelPause").GetComponentInParent<PauseScripts>().OpenMenu();
    }


    IEnumerator ResizeButton(Button btnResize)
    {
        btnResize.transform.localScale = new Vector2(1.2f, 1.2f);

        // WaitForSeconds counts scaled time, so with timeScale at 0 the button stays enlarged
        // until play resumes.
        yield return new WaitForSeconds(.25f);

        btnResize.transform.localScale = new Vector2(1.0f, 1.0f);
    }



}
