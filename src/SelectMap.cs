using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Shows which maps are unlocked, one image per map index; the three lists are matched by index.
/// </summary>
public class SelectMap : MonoBehaviour
{
    [SerializeField] List<Sprite> spriteUnlock;
    [SerializeField] List<Sprite> spriteLock;
    [SerializeField] List<Image> listImage;
    private int currentmap;

    private void Awake()
    {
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
    /// <summary>
    /// Map i is unlocked when i &lt;= GetAllowUnlockMap(), the progress that wins store; with 2, the
    /// first three images get unlock sprites. Both sprite lists need at least listImage.Count entries.
    /// </summary>
    public void RefreshData()
    {
        currentmap = Database.instance.GetAllowUnlockMap();
        for (int i = 0; i < listImage.Count; i++)
        {
            if (i <= currentmap)
            {
                listImage[i].GetComponent<Image>().sprite = spriteUnlock[i];
            }
            else
            {
                listImage[i].GetComponent<Image>().sprite = spriteLock[i];
            }
        }
    }
    /// <summary>
    /// A map button: an unlocked map i is stored as level i + 4, and the shop opens; its Play goes
    /// through the loading screen into that level. A locked map does nothing.
    /// </summary>
    public void ButtonSelectMap(int map)
    {
        if (map <= currentmap)
        {
            Database.instance.SetSelectMap(map + 4);
            SceneManager.LoadScene(3);
        }
    }
    public void ButtonBackToMain()
    {
        SceneManager.LoadScene(1);
    }

  

}
