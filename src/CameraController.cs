/*
 * Keeps the camera over the player along x, and holds it still while boss is set.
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
        if (!boss)
        {
            transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z);
        }
    }
}
