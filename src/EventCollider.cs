/*
 * Opens a linked object by making it a pass-through trigger, or, with none set, moves the story
 * stage.
 */
using UnityEngine;

public class EventCollider : MonoBehaviour
{
    [SerializeField] GameObject gameObject;
    Collider2D collider;
    void Awake()
    {
        if (gameObject) collider = gameObject.GetComponent<Collider2D>();
    }
    public void Event()
    {
        if (gameObject) { gameObject.layer = 0; gameObject.transform.position = new Vector2(gameObject.transform.position.x + 0.1f, gameObject.transform.position.y); collider.isTrigger = true; }
        else if (transform.position.y > 30) GameController.clickNumber = Conversation.Act("start") + 1;
        else { GameController1.dieClick = GameController.clickNumber; GameController.clickNumber = Conversation.Act("die3") + 1; }
    }
}
