/*
 * Removes its GameObject DeleteTime seconds after Start; Update does nothing.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    [Header("消失時間")]
    public float DeleteTime;
    void Start()
    {
        Destroy(gameObject, DeleteTime);
    }
    void Update()
    {

    }
}
