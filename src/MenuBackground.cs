using UnityEngine;

public class MenuBackground : MonoBehaviour
{
    float a;
    void Awake()
    {
        
    }

    void Update()
    {
        a += Time.deltaTime;
        if(a > 1)
        {
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y + b, transform.eulerAngles.z);
        }
    }

    public float b = 0.01f;
}
