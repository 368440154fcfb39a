/*
 * Moves an enemy toward the player and attacks at close range. Each physics step, FindPlayer turns
 * it to face the player and sets its speed or its readiness to attack. EnemyMove applies that
 * speed once the enemy has landed, and a ready enemy starts an Attack coroutine after a random
 * cooldown. A background coroutine makes it pause now and then, and EnemyHealth drives its hurt
 * and death animations and sounds through the public methods here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour
{

    private Rigidbody2D myBody;
    private Animator myAnim;

    /// <summary>
    /// facingRight is true when scale x is negative; isGround stays false until a collision with
    /// Ground.
    /// </summary>
    private bool facingRight, readyAttack, isGround, isIdle;

    private float attackRate;
    private float nextAttack;
    private float moveSpeed;
    private float rdSpeed;

    private EnemyHealth enemyHealth;
    private GameObject player;

    //trigger attack

    [SerializeField]
    private Collider2D trigerAttack;

    //sounds

    public AudioSource audioSource;
    [SerializeField]
    private AudioClip attackClip;
    [SerializeField]
    private AudioClip dieClip;
    [SerializeField]
    private AudioClip hurtClip;
    [SerializeField]
    private float delayAttack;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");


        myAnim = GetComponent<Animator>();
        myBody = GetComponent<Rigidbody2D>();
        enemyHealth = GetComponent<EnemyHealth>();

        if (transform.localScale.x < 0)
        {
            facingRight = true;
        }
        else
        {
            facingRight = false;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        isGround = false;
        // attackRate holds the time of the last attack; with nextAttack still 0, the first attack
        // can start as soon as the player is in range.
        attackRate = Time.time;
        trigerAttack.enabled = false;
        // Each enemy gets its own walking speed between 1.3 and 1.6.
        rdSpeed = UnityEngine.Random.Range(1.3f, 1.6f);
        StartCoroutine(EnemyIdle());
    }

    void FixedUpdate()
    {
        FindPlayer();
        EnemyMove();
        myAnim.SetFloat("Speed", moveSpeed);
        // Example: an attack at 10 s that rolled nextAttack = 2 allows the next one from 12 s.
        if (readyAttack && Time.time >= attackRate + nextAttack)
        {
            attackRate = Time.time;
            StartCoroutine(Attack());
        }
        if (enemyHealth.currentHealth <= 0)
        {
            trigerAttack.enabled = false;
        }
    }

    IEnumerator EnemyIdle()
    {
        while (true)
        {
            isIdle = true;
            // The enemy idles for 0.8–1.5 s, then walks for 8–10 s, and repeats this for its whole
            // lifetime.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.8f, 1.5f));
            isIdle = false;
            yield return new WaitForSeconds(UnityEngine.Random.Range(8f, 10f));
        }
    }

    public void EnemyHurt()
    {
        PlayAudio(hurtClip);
        myAnim.SetTrigger("Lui");
    }

    void EnemyMove()
    {
        if (isGround && enemyHealth.currentHealth > 0)
        {
            // Moves opposite the sign of scale x: after FlipFacing sets scale x to -1, velocity
            // points toward +x.
            myBody.velocity = new Vector2(-transform.localScale.x, 0) * moveSpeed;
        }
    }

    void FlipFacing()
    {
        Vector3 flipping = transform.localScale;
        flipping.x *= -1;
        transform.localScale = flipping;
        facingRight = !facingRight;
    }

    void AddDamge()
    {
        myAnim.SetTrigger("Lui");

    }

    public void EnemyDie()
    {
        myAnim.SetTrigger("Die");
        PlayAudio(dieClip);
    }

    IEnumerator Attack()
    {
        nextAttack = UnityEngine.Random.Range(1f, 2.5f);
        myAnim.SetTrigger("Fight");
        yield return new WaitForSeconds(delayAttack);
        // The hitbox opens only if the animator is still in Fight after delayAttack, so a swing
        // cut off by another animation deals no damage.
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("Fight"))
        {
            PlayAudio(attackClip);
            trigerAttack.enabled = true;
        }
        // The hitbox stays enabled for 0.15 s per attack.
        yield return new WaitForSeconds(0.15f);
        trigerAttack.enabled = false;
    }

    private void FindPlayer()
    {
        if (player != null)
        {
            // The 1-unit margin on each side keeps the enemy from flipping back and forth when the
            // player stands almost level with it.
            if (player.transform.position.x < transform.position.x - 1 && facingRight)
            {
                FlipFacing();
            }
            if (player.transform.position.x > transform.position.x + 1 && !facingRight)
            {
                FlipFacing();
            }
            // Within 2 units the enemy stops and may attack; farther away it walks unless it is in
            // its idle phase.
            if (Mathf.Abs(player.transform.position.x - transform.position.x) <= 2f)
            {
                readyAttack = true;
                moveSpeed = 0;
            }
            else
            {
                if (!isIdle)
                {
                    moveSpeed = rdSpeed;
                }
                else
                {
                    moveSpeed = 0;
                }
                readyAttack = false;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            isGround = true;
        }
    }

    public void PlayAudio(AudioClip audioClip)
    {
        audioSource.PlayOneShot(audioClip);
    }
}
