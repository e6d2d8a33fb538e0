/*
 * Keeps the camera over the player, and holds it still while boss is set: from the boss's reset
 * after a death until the player is revived.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public bool boss;
    Transform player;

    void Awake()
    {
        player = GameObject.Find("red0").transform;
    }

    void LateUpdate()
    {
        if (GameController.HP > 0)
        {
            boss = false;
        }
        if (!boss)
        {
            transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
        }
    }
}
