/*
 * Runs a level like the three-tier controller, but with four enemy tiers, two boss kinds and a cap
 * on live bosses. SpawnEnemy fills the field up to enemyInScene at 1 to 2 second intervals. Once
 * 30 enemies have spawned, Update starts SpawnBoss, which swaps to the boss music and spawns
 * bosses while fewer than bossInScene are alive. Each spawn raises the shared CountEnemy counters,
 * and the win menu opens and time freezes when the combined count is empty and both spawn quotas
 * are met.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerLvType2 : MonoBehaviour
{
    [SerializeField]
    private int enemyCount, bossCount;
    private bool isBoss;
    [SerializeField]
    private GameObject enemyObject1, enemyObject2, enemyObject3, enemyObject4;
    [SerializeField]
    private GameObject bossObject1, bossObject2;
    [SerializeField]
    private GameObject menuWin;
    [SerializeField]
    private int e1, e2, e3, boos1, bossInScene, enemyInScene;
    private int currentEnemy;
    private int currentBoss;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip bgClip, bossClip;
    private CountEnemy countEnemy;
    /// <summary>
    /// Spawn x positions for regular enemies, left and right, chosen at random for each spawn.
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
        // The boss wave can begin while regular enemies are still spawning, so both coroutines
        // then run side by side; isBoss is set inside SpawnBoss before its first yield, so this
        // starts it only once.
        if (currentEnemy >= 30 && !isBoss)
        {
            StartCoroutine(SpawnBoss());
        }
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
        // Unlocks map number build index minus 3, e.g. build index 6 gives 3; Database ignores a
        // value lower than the stored one.
        Database.instance.SetAllowUnlockMap(SceneManager.GetActiveScene().buildIndex - 3);
        yield return new WaitForSeconds(0.3f);
        menuWin.SetActive(true);
        Time.timeScale = 0;
    }

    IEnumerator SpawnEnemy()
    {
        while (currentEnemy < enemyCount)
        {
            if (countEnemy.GetEnemy() < enemyInScene)
            {
                int side = UnityEngine.Random.Range(0, 2);

                // With e1 = 5, e2 = 12 and e3 = 20, spawns 0–4, 5–11, 12–19 and 20 onward use
                // enemyObject1 to enemyObject4; the tiers assume e1 ≤ e2 ≤ e3.
                if (currentEnemy < e1)
                {
                    Instantiate(enemyObject1, new Vector3(pos[side], -1f, 0), Quaternion.identity);
                }
                else if (currentEnemy >= e1 && currentEnemy < e2)
                {
                    Instantiate(enemyObject2, new Vector3(pos[side], -1f, 0), Quaternion.identity);
                }
                else if (currentEnemy >= e2 && currentEnemy < e3)
                {
                    Instantiate(enemyObject3, new Vector3(pos[side], -1f, 0), Quaternion.identity);
                }
                else if (currentEnemy >= e3)
                {
                    Instantiate(enemyObject4, new Vector3(pos[side], -1f, 0), Quaternion.identity);
                }
                // Both counters are raised so that the per-kind cap and the win check see this
                // enemy until EnemyHealth lowers them on death.
                countEnemy.SetBossAndEnemy(1);
                countEnemy.SetEnemy(1);
                currentEnemy++;
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 2f));
        }
    }

    IEnumerator SpawnBoss()
    {
        audioSource.clip = bossClip;
        audioSource.Play();
        isBoss = true;
        while (currentBoss < bossCount)
        {
            // Only the boss counter gates this; Boss1Health and Boss2Health lower it on death, so the
            // next boss spawns once one has died.
            if (countEnemy.GetBoss() < bossInScene)
            {
                // The first boos1 bosses are bossObject1 from the left and later ones are
                // bossObject2 from the right, e.g. boos1 = 2 with bossCount = 3 gives two of the
                // first kind and one of the second.
                if (currentBoss < boos1)
                {
                    Instantiate(bossObject1, new Vector3(-20, 1.5f, 0), Quaternion.identity);
                }
                else
                {
                    Instantiate(bossObject2, new Vector3(20, 1.5f, 0), Quaternion.identity);
                }
                countEnemy.SetBossAndEnemy(1);
                countEnemy.SetBoss(1);
                currentBoss++;
            }

            // The wait follows every check, so a full boss slot is checked again every 2 to 5
            // seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 5f));
        }
    }
}
