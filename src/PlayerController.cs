/*
 * Drives a 2D fighter from keyboard keys or from its public button methods. Update reads keys, and
 * FixedUpdate moves the body and acts on a held downJump flag while health stays above zero.
 * Attacks, guard and skill run as coroutines that set action for their duration, which blocks
 * movement and further moves until they clear it. isGround comes from collisions with
 * Ground-tagged objects, and jumping, punching and guarding need it. A second punch made while
 * standing still and within a second becomes a kick, and each attack hitbox is enabled only
 * briefly, once the animator has reached the matching state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayerController : MonoBehaviour
{
    Animator myAnim;
    Rigidbody2D myBody;

    [SerializeField] float speedPlayer;
    [SerializeField] float jumpHieght;
    [SerializeField] GameObject effectProtected;
    [SerializeField] GameObject effectSkill;
    [SerializeField] Collider2D trigerPunch;
    [SerializeField] Collider2D trigerKick;
    [SerializeField] Collider2D trigerSuperPunch;
    [SerializeField] Collider2D trigerSkill;

    [SerializeField] AudioSource audioSource;
    [SerializeField] AudioClip kickClip;
    [SerializeField] AudioClip attack1Clip;
    [SerializeField] AudioClip jumpClip;
    [SerializeField] AudioClip dieClip;
    [SerializeField] AudioClip protectClip;

    PlayerHealth playerHealth;

    /// <summary>
    /// FixedUpdate clears isPunch once more than one second has passed since this time, so the next
    /// click punches rather than kicks.
    /// </summary>
    private float lastClickedTime;
    /// <summary>
    /// Nothing in this class assigns this. Attacks and guard need exactly 0, the Run animation
    /// needs a magnitude above 0.1, and the sign picks the facing.
    /// </summary>
    public float moveX;
    [HideInInspector]
    public bool action;
    [HideInInspector]
    public bool protect;
    [HideInInspector]
    public bool isHurt;
    [HideInInspector]
    public bool facingRight;
    [HideInInspector]
    public bool isGround;
    [HideInInspector]
    public bool isSkill;
    [HideInInspector]
    public bool downJump;
    
    /// <summary>
    /// Stays false until the first Ground contact, and until then FixedUpdate does not force the
    /// airborne animation.
    /// </summary>
    private bool checkStart;
    /// <summary>
    /// Set once a Punch1 hit window opens, which makes the next OnClick play Kick. It is cleared by
    /// the kick, by moving, by being hurt or after one second.
    /// </summary>
    private bool isPunch;

    private void Awake()
    {
        myAnim = GetComponent<Animator>();
        myBody = GetComponent<Rigidbody2D>();
        playerHealth = GetComponent<PlayerHealth>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Facing follows the sign of scale.x, which is what FlipPlayer negates; a scale of exactly
        // 0 counts as facing left.
        if (transform.localScale.x > 0)
        {
            facingRight = true;
        }
        else
        {
            facingRight = false;
        }
        checkStart = false;
        action = false;
        protect = false;
        isSkill = false;
        isHurt = false;
        isGround = false;
    }

    private void FixedUpdate()
    {
        if (playerHealth.currentHealth > 0)
        {
            MovementPlayer();
            // One held input serves two moves: standing still it punches and moving it jumps.
            // Repeating this every physics step is absorbed because OnClick returns while action
            // is set and Jump returns while airborne.
            if (downJump)
            {
                if (moveX == 0)
                {
                    OnClick();
                }
                else
                {
                    Jump();
                }
            }
            if (Time.time - lastClickedTime > 1f || moveX != 0)
            {
                isPunch = false;
            }
            // While airborne after the first landing, the jump animation is replayed each step
            // only at height -1 or above.
            if (isGround == false && checkStart == true)
            {
                if (transform.position.y >= -1)
                {
                    myAnim.Play("Santo");
                }
            }
        }
    }

    void MovementPlayer()
    {
        if (action == false)
        {
            if (moveX < 0 && facingRight)
            {
                FlipPlayer();
            }
            else if (moveX > 0 && !facingRight)
            {
                FlipPlayer();
            }
            // Velocity is written only on the ground and when not hurt, so a hurt or airborne
            // player keeps its current horizontal speed. Only x is replaced, which preserves
            // falling speed; moveX 1 with speedPlayer 5 gives 5 units per second.
            if (isGround == true && isHurt == false)
            {
                if (Mathf.Abs(moveX) > 0.1f)
                {
                    myAnim.Play("Run");
                }
                else
                {
                    myAnim.Play("Ready");
                }
                myBody.velocity = new Vector2(moveX * speedPlayer, myBody.velocity.y);
            }
        }
    }
    private void Update()
    {
        ControllerPlayerKeyBoard();
    }
    void ControllerPlayerKeyBoard()
    {
        if (Input.GetKeyDown(KeyCode.Space) && Mathf.Abs(moveX) > 0)
        {
            Jump();
        }
        if (Input.GetKeyDown(KeyCode.Q) && moveX == 0)
        {
            OnClick();
        }
        if (Input.GetKeyDown(KeyCode.W) && moveX == 0 && action == false)
        {
            Protect1();
        }
        // E and R start their coroutines directly, without the ground and hurt checks that
        // SuperPunch1 applies.
        if (Input.GetKeyDown(KeyCode.E) && moveX == 0 && action == false)
        {
            StartCoroutine(SuperPunch());
        }
        if (Input.GetKeyDown(KeyCode.R) && moveX == 0 && action == false)
        {
            StartCoroutine(Skill());
        }
    }
    void FlipPlayer()
    {
        // facingRight must change together with scale.x, or the facing checks in MovementPlayer
        // and Hurt flip the wrong way.
        facingRight = !facingRight;
        Vector2 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }
    public void Jump()
    {
        if (isGround == true)
        {
            // A player standing on the ground cannot jump, because some horizontal velocity is
            // required. isGround is cleared at once so a second call before the collision exit
            // adds no extra force.
            if (Mathf.Abs(myBody.velocity.x) > 0)
            {
                isGround = false;
                // Uses the default Force mode, so jumpHieght is a force applied for one physics
                // step rather than a velocity.
                myBody.AddForce(new Vector2(moveX, jumpHieght));
                PlayAudio(jumpClip);
           
            }
        }
    }
    public void Protect1()
    {
        if (isGround == true && action == false && moveX == 0 && isHurt == false)
        {
            PlayAudio(protectClip);
            float huong;
            // huong is a yaw in degrees: 0 leaves the shield effect unrotated when facing right,
            // and 180 mirrors it for left.
            if (facingRight)
            {
                huong = 0;
            }
            else huong = 180;
            StartCoroutine(Protect(huong));
        }
    }
    IEnumerator Protect(float huong)
    {
        action = true;
        protect = true;
        myAnim.Play("Protect");
        Instantiate(effectProtected, transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(new Vector3(0, huong, 0)));
        yield return new WaitForSeconds(2f);
        protect = false;
        action = false;
    }
    public void SuperPunch1()
    {
        if (isGround && action == false && moveX == 0 && isHurt == false)
        {
            StartCoroutine(SuperPunch());
        }
    }
    public IEnumerator SuperPunch()
    {
        action = true;
        myAnim.Play("SuperPunch");
        yield return new WaitForSeconds(0.6f);
        // The hitbox opens only if the animator is still in SuperPunch after 0.6 s, but action is
        // held for about 0.75 s either way.
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("SuperPunch"))
        {
            audioSource.PlayOneShot(kickClip);
            trigerSuperPunch.enabled = true;
        }
        yield return new WaitForSeconds(0.15f);
        trigerSuperPunch.enabled = false;
        action = false;
    }
    public void Skill1()
    {
        StartCoroutine(Skill());
    }
    IEnumerator Skill()
    {
        isSkill = true;
        action = true;
        // An object tagged Camera that carries a CameraFolow component must exist, or this lookup
        // throws before action and isSkill are reset.
        CameraFolow camera = GameObject.FindGameObjectWithTag("Camera").GetComponent<CameraFolow>();
        camera.Action();
        myAnim.Play("Skill");
        yield return new WaitForSeconds(1.65f);
        // The effect and hitbox appear only if the Skill state lasted 1.65 s, and the whole move
        // holds action for 2.25 s.
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("Skill"))
        {
            Instantiate(effectSkill, transform.position, Quaternion.identity);
            trigerSkill.enabled = true;
        }
        yield return new WaitForSeconds(0.6f);
        trigerSkill.enabled = false;
        action = false;
        isSkill = false;
    }
    public void Hurt(float direction)
    {
        trigerPunch.enabled = false;
        trigerSuperPunch.enabled = false;
        trigerKick.enabled = false;
        if (isHurt == false)
        {
            // A direction above 1 turns the player to face left, exactly 0 turns it to face right,
            // and values in between leave facing unchanged.
            if (direction > 1 && facingRight)
            {
                FlipPlayer();
            }
            if (direction == 0 && !facingRight)
            {
                FlipPlayer();
            }
            StartCoroutine(HurtDelay());
        }
        else return;

    }
    IEnumerator HurtDelay()
    {
        // The 0.4 s stun blocks OnClick, Protect1 and ground movement.
        isHurt = true;
        isPunch = false;
        myAnim.Play("Hurt");
        yield return new WaitForSeconds(0.4f);
        isHurt = false;
    }
    public void Die()
    {
        FlipPlayer();
        PlayAudio(dieClip);
        myAnim.Play("Die");
    }
    IEnumerator PunchAttack()
    {
        action = true;
        // If the animator is in neither Punch1 nor Kick after 0.2 s, delay stays 0 and action is
        // released after 0.35 s. A punch holds action for 0.55 s and a kick for 0.85 s.
        float delay = 0;
        yield return new WaitForSeconds(0.2f);
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("Punch1"))
        {
            isPunch = true;
            trigerPunch.enabled = true;
            audioSource.PlayOneShot(attack1Clip);
            delay = 0.2f;
        }
        else if (myAnim.GetCurrentAnimatorStateInfo(0).IsName("Kick"))
        {
            trigerKick.enabled = true;
            audioSource.PlayOneShot(attack1Clip);
            audioSource.PlayOneShot(kickClip);
            isPunch = false;
            delay = 0.5f;
        }
        yield return new WaitForSeconds(0.15f);
        trigerPunch.enabled = false;
        trigerKick.enabled = false;
        yield return new WaitForSeconds(delay);
        action = false;
    }
    public void OnClick()
    {
        if (action == false && isGround == true && isHurt == false)
        {
            lastClickedTime = Time.time;
            // The choice is made from isPunch, and PunchAttack then checks which animator state
            // was actually reached.
            if (isPunch == false)
            {

                myAnim.Play("Punch1");
            }
            else
            {
                myAnim.Play("Kick");
            }
            StartCoroutine(PunchAttack());
        }
        else return;


    }
    public void PlayAudio(AudioClip audioClip)
    {
        audioSource.PlayOneShot(audioClip);

    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            // Landing also sets checkStart, which enables the airborne animation in FixedUpdate
            // from then on.
            isGround = true;
            checkStart = true;
        }
    }
    private void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            isGround = false;
        }
    }
}
