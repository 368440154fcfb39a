using UnityEngine;

/// <summary>
/// A boss's health. Hits work as on EnemyHealth; at 0 health the boss dies once: coins, the
/// counters, a destroy effect and removal.
/// </summary>
public class Boss1Health : MonoBehaviour
{

    [SerializeField]
    private GameObject effectDamge;

    [SerializeField]
    private GameObject effectDestroy;

    [SerializeField]
    private float maxHealth;

    [SerializeField]
    private int coin;

    public float currentHealth;

    private bool isDie;

    private GameObject countEnemy;

    void Start()
    {
        countEnemy = GameObject.FindGameObjectWithTag("LevelController");
        currentHealth = maxHealth;
        isDie = false;
    }

    void Update()
    {
        if (currentHealth <= 0 && !isDie)
        {
            isDie = true;
            Database.instance.SetCoin(coin);
            countEnemy.GetComponent<CountEnemy>().SetBoss(-1);
            countEnemy.GetComponent<CountEnemy>().SetBossAndEnemy(-1);
            Instantiate(effectDestroy, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    public void AddDamge(float damge)
    {
        if (currentHealth > 0)
        {
            Instantiate(effectDamge, transform.position, Quaternion.identity);
            currentHealth -= damge;
        }
    }
}
