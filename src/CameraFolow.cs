using UnityEngine;

/// <summary>
/// Follows the player's x; Action shakes the view for shakeTime seconds.
/// </summary>
public class CameraFolow : MonoBehaviour
{
    [SerializeField]
    private float shakeTime;
    [SerializeField]
    private float shakeAmount;

    private GameObject player;
    private float shake;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void LateUpdate()
    {
        if (player == null)
        {
            return;
        }
        Vector3 pos = transform.position;
        pos.x = player.transform.position.x;
        if (shake > 0)
        {
            pos.x += UnityEngine.Random.Range(-shakeAmount, shakeAmount);
            shake -= Time.deltaTime;
        }
        transform.position = pos;
    }

    public void Action()
    {
        shake = shakeTime;
    }
}
