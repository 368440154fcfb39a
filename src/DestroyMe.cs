using UnityEngine;

/// <summary>
/// Destroys its object liveMe seconds after Start; suited to short-lived effects.
/// </summary>
public class DestroyMe : MonoBehaviour
{
    [SerializeField]
    private float liveMe;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, liveMe);
    }

}
