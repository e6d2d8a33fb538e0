/*
 * The player: in play, walks and faces with the arrows, strikes with the equipped weapon (a beaten
 * boss takes no strike), and loses HP to whatever tagged "monster" or "bossAttack" it touches,
 * except while the E skill's five seconds run.
 */
using UnityEngine;
using GalriTor;

public class PlayerController : MonoBehaviour
{
    public static int LR = 1;
    public static bool events;

    [SerializeField] float speed = 5;
    [SerializeField] int hurt = 10;

    Rigidbody2D rig2;
    Animator animator;
    SkillManager skillManager;
    GameController gameController;

    void Awake()
    {
        LR = 1;
        rig2 = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        skillManager = GetComponent<SkillManager>();
        gameController = GameObject.Find("Gamecontroller").GetComponent<GameController>();
    }

    void Update()
    {
        bool play = GameController.step == 3 && GameController.HP > 0 && !gameController.menuOn;
        int x = 0;
        if (play && Input.GetKey(KeyCode.RightArrow))
        {
            x = 1;
        }
        if (play && Input.GetKey(KeyCode.LeftArrow))
        {
            x = -1;
        }
        if (x != 0)
        {
            LR = x;
            transform.localScale = new Vector3(LR, 1, 1);
        }
        rig2.velocity = new Vector2(x * speed, rig2.velocity.y);
        animator.SetBool(Trigger.Run.ToString(), x != 0);

        if (play && Input.GetKeyDown(KeyController.AttackKey))
        {
            Attack();
        }
    }

    void Attack()
    {
        animator.SetTrigger(Trigger.Attack.ToString());
        if (GameController.weapons.Count == 0)
        {
            return;
        }
        Collider2D hit = Physics2D.OverlapBox((Vector2)transform.position + Vector2.right * LR * 1.5f, new Vector2(2, 3), 0, 1 << 1);
        if (hit == null)
        {
            return;
        }
        Boss_Move[] boss = hit.GetComponentsInParent<Boss_Move>();
        if (boss.Length > 0 && boss[0].hp > 0)
            boss[0].hp -= GameController.weapons[0].attack;
        else if (boss.Length == 0)
            hit.GetComponentInChildren<MonsterHurt>().hp -= GameController.weapons[0].attack;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Hurt(collision.gameObject);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Hurt(collision.gameObject);
    }

    void Hurt(GameObject other)
    {
        if ((other.tag != "monster" && other.tag != "bossAttack") || GameController.HP <= 0 || GameController.step != 3)
        {
            return;
        }
        if (skillManager.ElapsedTime3 > 0 && skillManager.ElapsedTime3 <= 5)
        {
            return;
        }
        GameController.HP -= hurt;
        animator.SetTrigger(Trigger.Hurt.ToString());
    }
}
