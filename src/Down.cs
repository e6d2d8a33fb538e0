/*
 * Pushes the player down while they are inside this barrier at story stages near its own
 * clickNumber. Awake and the first player contact open the barrier through the EventCollider on
 * the same object.
 */
using UnityEngine;

public class Down : MonoBehaviour
{
    bool playerInside;
    Rigidbody2D rig2;
    public int clickNumber;
    EventCollider Event;

    private void Awake()
    {
        rig2 = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        Event = GetComponent<EventCollider>();
        if (GameController.clickNumber > clickNumber) Event.Event();
        // Since && binds before ||, this fires when the stage matches and no monsters remain, or
        // whenever this barrier is not the "start" one.
        if(GameController.clickNumber == clickNumber && GameController.monsterNumber == 0 || clickNumber != Conversation.Act("start")) Event.Event();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player" && clickNumber == Conversation.Act("start"))
        {
            Event.Event();
            gameObject.transform.position = new Vector2(gameObject.transform.position.x - 0.2f, gameObject.transform.position.y);
            playerInside = true;
            PlayerController.events = true;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playerInside = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            playerInside = false;
        }
    }

    private void FixedUpdate()
    {
        int n = clickNumber;
        if (clickNumber == Conversation.Act("start")) n = Conversation.Act("sword");
        // The force applies only when the stage is within one of n. With n at 5, that means stages
        // 4, 5 and 6. The x part works against horizontal speed.
        if (playerInside&&(Mathf.Abs(GameController.clickNumber-n)<2)) { rig2.AddForce(new Vector2(-rig2.velocity.x*2, -200)); }
    }
}
