/*
 * Shows a loading bar, then loads the scene whose build index Database holds as the selected map.
 * Awake stops the background sound and removes any banner ad, and Start applies the saved sound
 * setting. Update fills the slider at 0.2 per second, so the scene loads about five seconds after
 * this screen appears.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class FlashScreen : MonoBehaviour
{

    [SerializeField]
    private UnityEngine.UI.Slider sliderLoading;

    private void Awake()
    {
        if(BGSounds.instance != null)
        {
            BGSounds.instance.SetBGSounds(false);
        }
        if(AdmobManager.instance != null && AdmobManager.instance.bannerView != null)
        {
            AdmobManager.instance.DestroyBanerView();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        sliderLoading.maxValue = 1f;
        sliderLoading.minValue = 0f;
        sliderLoading.value = 0f;

        if (Database.instance.GetAllowSound() == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(sliderLoading.value < 1f)
        {
            sliderLoading.value += 0.2f * Time.deltaTime;
        }
        else
        {
            SceneManager.LoadScene(Database.instance.GetSelectMap());
        }
    }
}
