/*
 * A monster's hp, shown by the length of its HP bar: a drop plays the hurt animation; at 0 or below
 * the monster plays its death, counts as beaten once, and a second later leaves for MonsterHome to
 * bring it back with full hp.
 */
using System.Collections;
using UnityEngine;

public class MonsterHurt : MonoBehaviour
{
    public int hp;
    [SerializeField] SpriteRenderer HP;
    int fullHp;
    int lastHp;
    bool dead;
    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
        fullHp = hp;
    }

    void OnEnable()
    {
        hp = fullHp;
        lastHp = hp;
        dead = false;
    }

    void Update()
    {
        if (hp < lastHp && hp > 0)
        {
            animator.SetTrigger("觸發受傷");
        }
        if (hp <= 0 && !dead)
        {
            dead = true;
            animator.SetBool("開關死亡", true);
            GameController.monsterNumber--;
            StartCoroutine(Die());
        }
        lastHp = hp;
        HP.transform.localScale = new Vector3(hp > 0 ? (float)hp / fullHp : 0, 1, 1);
    }

    IEnumerator Die()
    {
        yield return new WaitForSeconds(1);
        gameObject.SetActive(false);
    }
}
