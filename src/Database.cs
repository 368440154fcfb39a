/*
 * Keeps one persistent instance across scene loads and stores player progress in PlayerPrefs:
 * sound on or off, highest unlocked map, current map, coins and item counts. On first launch it
 * seeds defaults, and later copies that wake in other scenes destroy themselves. The selected map
 * to load is held only in memory. The coin and item setters add a delta to the stored value
 * instead of replacing it.
 */
using UnityEngine;

public class Database : MonoBehaviour
{
    /// <summary>
    /// Set by the first Database to wake; other scripts read settings through it.
    /// </summary>
    public static Database instance;

    private int selectMap;
    /// <summary>
    /// PlayerPrefs key names for each stored value.
    /// </summary>
    private string countBigBlood = "BigBlood";
    private string countSmallBlood = "SmallBlood";
    private string countSkill = "Skill";
    private string countCoin = "Coin";
    private string curentMap = "Map";
    private string allowUnlock = "allowUnlock";
    private string allowSound = "sound";
    private void Awake()
    {
        // Runs before the duplicate check, so every new Database sets map 1 as its own selection.
        SetSelectMap(1);
        MakeInstance();
        IsGameStartFirtTime();
    }

    private void Start()
    {
        if(GetAllowSound() == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    void MakeInstance()
    {
        // A second copy, e.g. one in a scene that is loaded again, is destroyed so the first keeps
        // its in-memory state.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    private void IsGameStartFirtTime()
    {
        // The marker key is written last, so the defaults are seeded only on the first launch on a
        // device.
        if (!PlayerPrefs.HasKey("IsGameStartForTheFirstTime"))
        {

            PlayerPrefs.SetInt(allowSound, 1);
            PlayerPrefs.SetInt(allowUnlock, 0);
            PlayerPrefs.SetInt(curentMap, 0);
            PlayerPrefs.SetInt(countBigBlood, 0);
            PlayerPrefs.SetInt(countSmallBlood, 0);
            PlayerPrefs.SetInt(countSkill, 0);
            // New players start with 1000 coins and sound on.
            PlayerPrefs.SetInt(countCoin, 1000);

            //set lan chay dau tien la xong
            PlayerPrefs.SetInt("IsGameStartForTheFirstTime", 0);
        }
    }

    public void SetAllowSound(int sound)
    {
        PlayerPrefs.SetInt(allowSound, sound);
    }

    public int GetAllowSound()
    {
        // Returns 0 (sound off) if the key is absent, as PlayerPrefs.GetInt defaults to 0.
        return PlayerPrefs.GetInt(allowSound);
    }

    public void SetAllowUnlockMap(int unlock)
    {
        // Only raises progress: with 2 stored, calling with 1 or 2 leaves 2, and calling with 3
        // stores 3.
        if(unlock > GetAllowUnlockMap())
        {
            PlayerPrefs.SetInt(allowUnlock, unlock);
        }
    }

    public int GetAllowUnlockMap()
    {
        return PlayerPrefs.GetInt(allowUnlock);
    }

    public void SetSelectMap(int select)
    {
        selectMap = select;
    }

    public int GetSelectMap()
    {
        return selectMap;
    }

    //set map
    public void SetMap(int map)
    {
        PlayerPrefs.SetInt(curentMap, map);
    }

    public int GetMap()
    {
        return PlayerPrefs.GetInt(curentMap);
    }

    //set coin
    public void SetCoin(int coin)
    {
        // Adds to the saved total, e.g. 1000 stored plus 25 saves 1025; a negative argument lowers
        // it.
        PlayerPrefs.SetInt(countCoin, GetCoin() + coin);
     
    }

    public int GetCoin()
    {
        return PlayerPrefs.GetInt(countCoin);
    }

    // set big blood

    public void SetBigBlood(int bigBlood)
    {
        PlayerPrefs.SetInt(countBigBlood, GetBigBlood() + bigBlood);
    }

    public int GetBigBlood()
    {
        return PlayerPrefs.GetInt(countBigBlood);
    }

    // set small blood

    public void SetSmallBlood(int smallBlood)
    {
        PlayerPrefs.SetInt(countSmallBlood, GetSmallBlood() + smallBlood);
    }

    public int GetSmallBlood()
    {
        return PlayerPrefs.GetInt(countSmallBlood);
    }

    // set skill

    public void SetSkill(int skill)
    {
        PlayerPrefs.SetInt(countSkill, GetSkill() + skill);
    }

    public int GetSkill()
    {
        return PlayerPrefs.GetInt(countSkill);
    }
}
