/*
 * Revives child monsters ten seconds after they are deactivated. Update polls each monster's
 * active state, and the parallel life flags ensure only one revival coroutine starts per death,
 * since Die clears the flag at once and sets it again after reactivation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using neat;
public class MonsterHome : MonoBehaviour
{
    MonsterMove[] monsters;
    Animator[] animator;
    bool[] life;
    private void Awake()
    {
        monsters = GetComponentsInChildren<MonsterMove>();
        animator = new Animator[monsters.Length];
        life = new bool[monsters.Length];
        for (int i = 0; i < monsters.Length; i++)
        {
            animator[i] = monsters[i].gameObject.GetComponent<Animator>();
            life[i] = true;
        }
    }
    private void Update()
    {
        for (int i = 0; i < monsters.Length; i++)
        {
            if (!monsters[i].gameObject.activeSelf && life[i])
            {
                StartCoroutine(Die(i));
            }
        }
    }
    IEnumerator Die(int i)
    {
        life[i] = false;
        yield return new WaitForSeconds(10);
        animator[i].ResetTrigger("觸發受傷");
        animator[i].SetBool("開關死亡", false);
        // Picks which movement state to play by comparing the name's first character with a fixed
        // character code.
        if (monsters[i].gameObject.name[0] == (char)34503)
        {
            animator[i].Play("阿婆蛇移動");
        }
        else
        {
            animator[i].Play("蝸牛移動");
        }
        monsters[i].gameObject.SetActive(true);
        monsters[i].donotclose();
        life[i] = true;
    }
}
