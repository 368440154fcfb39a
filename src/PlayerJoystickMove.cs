/*
 * Lets one script serve several touch buttons, choosing its effect by the GameObject's name: the
 * left and right buttons set PlayerController.moveX while held, and Button_Damge holds downJump.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PlayerJoystickMove : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    [SerializeField]
    private GameObject player;
    private PlayerController playerController;

    void Start()
    {
        // The tagged Player found here replaces any value set for player in the Inspector.
        player = GameObject.FindGameObjectWithTag("Player");
        playerController = player.GetComponent<PlayerController>();
    }

    public void OnPointerDown(PointerEventData data)
    {

        if(this.gameObject.name == "Button_Left")
        {
            playerController.moveX = -1f;
        }

        if (this.gameObject.name == "Button_Right")
        {
            playerController.moveX = 1f;
        }

        if (this.gameObject.name == "Button_Damge")
        {
            playerController.downJump = true;
        }
        this.gameObject.transform.localScale = new Vector2(1.2f, 1.2f);


    }
    public void OnPointerUp(PointerEventData data)
    {

        // Releasing either direction button sets moveX to 0, even if the other one is still held.
        if (this.gameObject.name == "Button_Right" || this.gameObject.name == "Button_Left")
        {
            
            playerController.moveX = 0;
        }
        else if (this.gameObject.name == "Button_Damge")
        {
            playerController.downJump = false;
        }

        this.gameObject.transform.localScale = new Vector2(1f, 1f);


    }


}
