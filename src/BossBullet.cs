/*
 * Moves a projectile sideways in the direction PlayerController.LR holds at spawn until DeleteTime
 * runs out or a short ray ahead meets layer 2. Impacts spawn fireboob, and an object tagged
 * "player" loses 2 hp from its child MonsterHurt.
 */
using UnityEngine;
using UnityEngine.Events;

public class BossBullet : MonoBehaviour
{
    [Header("移動時間")]
    public float speed;
    [Header("消失時間")]
    public float DeleteTime;
    int LR;
    public GameObject fireboob;
    void Start()
    {
        LR= PlayerController.LR;
        Destroy(this.gameObject,DeleteTime);
        
    }
    void Update()
    {
        transform.Translate(Vector2.right * speed * Time.deltaTime*LR);

        // The ray starts 0.41 units ahead on the travel side and reaches 0.1 units further.
        if (Physics2D.Raycast(new Vector2(transform.position.x+0.41f*LR, transform.position.y), Vector2.right * LR, 0.1f, 1 << 2).collider != null)
        {

            Instantiate(fireboob, new Vector2(transform.position.x, transform.position.y + 1.2f), transform.rotation);
            Destroy(this.gameObject);

        }
    }
    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "player")
        {
            Instantiate(fireboob, hit.transform.position, hit.transform.rotation);
            hit.GetComponentInChildren<MonsterHurt>().hp -= 2;
        }
    }
}
