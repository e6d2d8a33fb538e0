/*
 * Once more than 1 second has passed, turns the object around Y by b degrees each frame. The turn
 * is per frame, not per second.
 */
using UnityEngine;

public class MenuBackground : MonoBehaviour
{
    float elapsed;
    void Awake()
    {
        
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if(elapsed > 1)
        {
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + b, transform.eulerAngles.z);
        }
    }

    public float b = 0.01f;
}
