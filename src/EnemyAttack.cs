/*
 * Deals this object's damage to the player when its trigger touches a trigger collider tagged
 * Player, passing huong as 0 when the player is to the left and 180 otherwise.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{

    [SerializeField]
    private float damge;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && other.isTrigger)
        {
            float huong;
            if (other.transform.position.x < transform.position.x)
            {
                huong = 0;
            }
            else
            {
                huong = 180;
            }
            PlayerHealth playerHealth = other.gameObject.GetComponent<PlayerHealth>();
            playerHealth.AddDamge(damge, huong);
        }
    }
}
