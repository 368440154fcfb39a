/*
 * Drives a wave-based level: one coroutine spawns regular enemies at random intervals in three
 * tiers chosen by spawn order. Once 35 have spawned, Update starts a second coroutine that
 * switches the music and releases bossCount bosses. Every spawn is added to the CountEnemy
 * counters on the same object, and those counters are lowered elsewhere as foes die. Each frame,
 * Update also applies the saved sound setting to the global listener, and it opens the win menu
 * and freezes time once the field is empty and both spawn quotas are met.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one level: spawns enemies in three tiers, then bosses, and shows the win menu once every
/// foe, bosses included, has spawned and is gone.
/// </summary>
public class ControllerLvType1 : MonoBehaviour
{
    [SerializeField]
    private int enemyCount, bossCount;
    private bool isBoss;
    [SerializeField]
    private GameObject enemyObject1, enemyObject2, enemyObject3;
    [SerializeField]
    private GameObject bossObject;
    [SerializeField]
    private GameObject menuWin;
    [SerializeField]
    private int e1, e2, enemyInScene;
    private int currentEnemy;
    private int currentBoss;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip bgClip, bossClip;
    private CountEnemy countEnemy;
    /// <summary>
    /// Two spawn x positions, one on each side; index 0 or 1 is picked at random for each spawn.
    /// </summary>
    private int[] pos = { -20, 20 };

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        countEnemy = GetComponent<CountEnemy>();
        audioSource.clip = bgClip;
    }

    // Start is called before the first frame update
    void Start()
    {
        audioSource.Play();
        isBoss = false;
        StartCoroutine(SpawnEnemy());
    }

    // Update is called once per frame
    void Update()
    {
        SetSound();
        // StartCoroutine runs SpawnBoss up to its first yield at once, so isBoss is already true
        // when this call returns and the boss wave is started only once.
        if (currentEnemy >= 35 && !isBoss)
        {
            StartCoroutine(SpawnBoss());
        }
        // Win requires the spawn quotas to be reached, so an empty field before all enemies and
        // bosses have spawned does not count as a win.
        if ((countEnemy.GetBossAndEnemy() < 1) && (currentEnemy >= enemyCount) && (currentBoss >= bossCount))
        {
            StartCoroutine(YouWon());
        }
    }

    private void SetSound()
    {
        if (Database.instance.GetAllowSound() == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }
    }

    IEnumerator YouWon()
    {
        audioSource.mute = true;
        // Build index minus 3 gives the map number to unlock, e.g. a level at build index 5 stores
        // 2; Database keeps the higher of this and the stored value.
        Database.instance.SetAllowUnlockMap(SceneManager.GetActiveScene().buildIndex - 3);
        yield return new WaitForSeconds(0.3f);
        menuWin.SetActive(true);
        // Freezing time also halts both spawn coroutines, since their WaitForSeconds runs on
        // scaled time.
        Time.timeScale = 0;
    }

    IEnumerator SpawnEnemy()
    {
        while (currentEnemy < enemyCount)
        {
            // Only the regular-enemy counter caps how many are alive at once; when the field is
            // full, the loop just waits and checks again.
            if (countEnemy.GetEnemy() < enemyInScene)
            {
                int side = UnityEngine.Random.Range(0, 2);

                // The tier comes from how many have spawned so far: with e1 = 10 and e2 = 20,
                // spawns 0–9 use enemyObject1, 10–19 use enemyObject2 and the rest use
                // enemyObject3.
                if (currentEnemy < e1)
                {
                    Instantiate(enemyObject1, new Vector3(pos[side], -1f, 0), Quaternion.identity);
                }
                else if (currentEnemy >= e1 && currentEnemy < e2)
                {
                    Instantiate(enemyObject2, new Vector3(pos[side], -1f, 0), Quaternion.identity);
                }
                else if (currentEnemy >= e2)
                {
                    Instantiate(enemyObject3, new Vector3(pos[side], -1f, 0), Quaternion.identity);
                }
                currentEnemy++;
                countEnemy.SetEnemy(1);
                countEnemy.SetBossAndEnemy(1);
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.5f, 3f));
        }
    }

    IEnumerator SpawnBoss()
    {
        audioSource.clip = bossClip;
        audioSource.Play();
        isBoss = true;
        // No in-scene limit caps bosses here; each waits 5 to 12 seconds after the previous one
        // and is added only to the combined counter.
        for (int i = 0; i < bossCount; i++)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 12f));
            Instantiate(bossObject, new Vector3(-20, -1f, 0), Quaternion.identity);
            countEnemy.SetBossAndEnemy(1);
            currentBoss++;
        }
    }
}
