/*
 * Deals the serialized damage to an entered collider tagged Enemy, Boss or Boss2. It calls
 * AddDamge on the health component that matches the tag, and only when the entered collider is
 * itself a trigger.
 */
using UnityEngine;
public class PlayerAttack2 : MonoBehaviour
{
    [SerializeField] float damge;
    private void OnTriggerEnter2D(Collider2D other)
    {
        // A non-trigger collider on a tagged enemy, such as its physics body, takes no damage.
        if (other.gameObject.tag == "Enemy" && other.isTrigger == true)
        {
            EnemyHealth enemyHealth = other.gameObject.GetComponent<EnemyHealth>();
            enemyHealth.AddDamge(damge);
        }
        else if (other.gameObject.tag == "Boss" && other.isTrigger == true)
        {
            Boss1Health boss1Health = other.gameObject.GetComponent<Boss1Health>();
            boss1Health.AddDamge(damge);
        }
        else if (other.gameObject.tag == "Boss2" && other.isTrigger == true)
        {
            Boss2Health boss2Health = other.gameObject.GetComponent<Boss2Health>();
            boss2Health.AddDamge(damge);
        }
    }
}
