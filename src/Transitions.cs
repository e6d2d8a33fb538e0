using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transitions : MonoBehaviour
{ Animator animator;
    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Transition(int x)
    {
        if (x == 0)
            StartCoroutine(transitions());
    }
    public void Transition(int x,BB C)
    {
        StartCoroutine(transitions( x,  C));
    }
    public void Transition(string a)
    {
        StartCoroutine(transitions(a));
    }
    IEnumerator transitions(string a)
    {
        animator.SetTrigger("A");

        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(a);
    }
    IEnumerator transitions()
    {
        animator.SetTrigger("AA");
        yield return new WaitForSeconds(1);//等待下一個畫面完成
    }
    IEnumerator transitions(int b,BB C)
    {
        if (b==0)
            animator.SetTrigger("AA");
        else if (b == 1)
            animator.SetTrigger("A");
        yield return new WaitForSeconds(0.75f);//等待下一個畫面完成
        C.Invoke();
        yield return new WaitForSeconds(0.75f);//等待下一個畫面完成

    }
}
