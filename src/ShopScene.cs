/*
 * Runs the shop screen: on load it unpauses time, applies the stored sound setting and background
 * music, and removes the banner ad. Coin and item counts are redrawn from Database every frame,
 * and each buy button subtracts the price only when the stored coins cover it. Play and Back wait
 * half a second for the click sound before loading scene 0 or 2, and the coin shop opens only
 * after a web request succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
public class ShopScene : MonoBehaviour
{
    [SerializeField] Text txtCoin;
    [SerializeField] Text txtBigBlood;
    [SerializeField] Text txtSmallBlood;
    [SerializeField] Text txtSkill;
    [SerializeField] int priceBigBlood;
    [SerializeField] int priceSmallBlood;
    [SerializeField] int priceSkill;
    [SerializeField] AudioSource audioSource;
    [SerializeField] AudioClip audioClip;
    [SerializeField] GameObject panelShopCoin;
    [SerializeField] GameObject panelNoInternet;
    private void Awake()
    {
       
        // WaitForSeconds in ChangeScene runs on scaled time, so a timeScale of 0 would stop the
        // scene change from ever happening.
        Time.timeScale = 1;
        if (Database.instance.GetAllowSound() == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }

        if (BGSounds.instance != null)
        {
            BGSounds.instance.SetBGSounds(true);
        }
        AdmobManager.instance.DestroyBanerView();
    }
    private void Start()
    {
        RefreshData();

    }
    private void Update()
    {
        // Redrawing every frame keeps the labels current even when Database changes outside this
        // class's buttons.
        RefreshData();
    }
    private void RefreshData()
    {
        txtCoin.text = Database.instance.GetCoin().ToString();
        txtBigBlood.text = Database.instance.GetBigBlood().ToString();
        txtSmallBlood.text = Database.instance.GetSmallBlood().ToString();
        txtSkill.text = Database.instance.GetSkill().ToString();

    }
    public void ButtonSellBigBlood()
    {
        // The setters are called with deltas here: the item count gains 1 and the coins lose the
        // price, so 100 coins with a price of 30 leaves 70.
        if (Database.instance.GetCoin() >= priceBigBlood)
        {
            Database.instance.SetBigBlood(1);
            Database.instance.SetCoin(-priceBigBlood);
            RefreshData();
        }
        else return;
        // The click sound plays only after a successful purchase, and too few coins returns
        // silently.
        PlayAudio();
    }
    public void ButtonSellSmallBlood()
    {
        if (Database.instance.GetCoin() >= priceSmallBlood)
        {
            Database.instance.SetSmallBlood(1);
            Database.instance.SetCoin(-priceSmallBlood);
            RefreshData();
        }
        else return;
        PlayAudio();
    }
    public void ButtonSellSkill()
    {
        if (Database.instance.GetCoin() >= priceSkill)
        {
            Database.instance.SetSkill(1);
            Database.instance.SetCoin(-priceSkill);
            RefreshData();
        }
        else return;
        PlayAudio();
    }
    public void ButtonPlayGame()
    {
        StartCoroutine(ChangeScene(0));
    }
    IEnumerator ChangeScene(int scene)
    {
        PlayAudio();
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(scene);
    }
    public void ButtonPrev()
    {
        StartCoroutine(ChangeScene(2));
    }
    public void ButtonShopCoin()
    {
        PlayAudio();
        StartCoroutine(CheckInternet());
    }
    IEnumerator CheckInternet()
    {
        UnityWebRequest www = UnityWebRequest.Get("https://www.google.com.vn/");
        yield return www.SendWebRequest();
        // Any network or HTTP error shows the no-internet panel, and only a successful response
        // opens the coin shop.
        if (www.isNetworkError || www.isHttpError)
        {
            panelNoInternet.SetActive(true);
        }
        else
        {
            panelShopCoin.SetActive(true);
        }
    }
    public void ButtonResetPanel()
    {
        PlayAudio();
        panelNoInternet.SetActive(false);
        panelShopCoin.SetActive(false);
    }
    public void ButtonWatchAds()
    {
        PlayAudio();
        AdmobManager.instance.ShowVideoAds();
    }
    void PlayAudio()
    {
        audioSource.PlayOneShot(audioClip);
    }
}
