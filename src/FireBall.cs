/*
 * Moves a projectile sideways in the direction PlayerController.LR holds at spawn until DeleteTime
 * ends or a layer 2 obstacle is met. It spawns fireboob at impacts and damages objects tagged
 * monster.
 */
using UnityEngine;

public class FireBall : MonoBehaviour
{
    [Header("移動時間")]
    public float speed;
    [Header("消失時間")]
    public float DeleteTime;
    int LR;
    public GameObject fireboob;
    BackBag backBag;
    void Start()
    {
        LR= PlayerController.LR;
        Destroy(this.gameObject,DeleteTime);
        backBag = GameObject.Find("Gamecontroller").GetComponent<BackBag>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector2.right * speed * Time.deltaTime*LR);

        if (Physics2D.Raycast(new Vector2(transform.position.x+0.41f*LR, transform.position.y), Vector2.right * LR, 0.1f, 1 << 2).collider != null)
        {

            Instantiate(fireboob, new Vector2(transform.position.x, transform.position.y + 1.2f), transform.rotation);
            Destroy(this.gameObject);

        }
    }
    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "monster")
        {
            Instantiate(fireboob, hit.transform.position, hit.transform.rotation);
            // An object named Boss loses hp on its own Boss_Move, and others lose it on a child
            // MonsterHurt. Damage is 20 plus 5 per full three of CrystalLevel[0], so level 7 deals
            // 20 + 2*5 = 30.
            if (hit.gameObject.name == "Boss")
                hit.GetComponent<Boss_Move>().hp -= 20+ Mathf.FloorToInt(backBag.CrystalLevel[0] / 3)*5;
            else
                hit.GetComponentInChildren<MonsterHurt>().hp -= 20 + Mathf.FloorToInt(backBag.CrystalLevel[0] / 3) * 5;
        }
    }
}
