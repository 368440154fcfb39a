/*
 * Tracks an enemy's health and runs its death once. Each hit spawns a damage effect and calls the
 * controller's hurt reaction. When health reaches zero, the controller plays the death animation
 * and coins are awarded, and after a delay the level counters are lowered and the object is
 * replaced by a destroy effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHealth : MonoBehaviour
{

    [SerializeField]
    private GameObject effectDamge;

    [SerializeField]
    private GameObject effectDestroy;

    [SerializeField]
    private float maxHealth;

    [SerializeField]
    private AudioClip addCoinClip;
    [SerializeField]
    private int coin;

    public float currentHealth;

    private bool isDie;

    private EnemyController enemyController;
    private GameObject countEnemy;

    // Start is called before the first frame update
    void Start()
    {
        // The level object tagged LevelController is expected to carry the CountEnemy counters.
        countEnemy = GameObject.FindGameObjectWithTag("LevelController");
        enemyController = GetComponent<EnemyController>();
        currentHealth = maxHealth;
        isDie = false;
    }

    // Update is called once per frame
    void Update()
    {
        // isDie is a latch that ensures the death sequence runs only once.
        if (currentHealth <= 0 && !isDie)
        {
            isDie = true;
            enemyController.EnemyDie();
            StartCoroutine(EnemyDie());
        }
    }

    IEnumerator EnemyDie()
    {
        // Counters are lowered only after 1.3 s in total, so the level's win check waits for the
        // death sequence to finish.
        yield return new WaitForSeconds(0.8f);
        enemyController.audioSource.volume = 0.5f;
        Database.instance.SetCoin(coin);
        enemyController.PlayAudio(addCoinClip);
        yield return new WaitForSeconds(0.5f);
        countEnemy.GetComponent<CountEnemy>().SetEnemy(-1);
        countEnemy.GetComponent<CountEnemy>().SetBossAndEnemy(-1);
        Instantiate(effectDestroy, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    public void AddDamge(float damge)
    {
        // Hits after death are ignored, so a dying enemy spawns no more hurt effects; health can
        // still drop below zero from one large hit.
        if (currentHealth > 0)
        {
            Instantiate(effectDamge, transform.position, Quaternion.identity);
            currentHealth -= damge;
            enemyController.EnemyHurt();
        }
    }
}
