/*
 * Plays a transition on this object's Animator, then loads a scene or runs a callback.
 */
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

    /// <summary>
    /// Only type 0 does anything: it fires AA and waits a second, with nothing after.
    /// </summary>
    public void Transition(int type)
    {
        if (type == 0)
            StartCoroutine(transitions());
    }
    public void Transition(int type,Callback callback)
    {
        StartCoroutine(transitions( type,  callback));
    }
    public void Transition(string scene)
    {
        StartCoroutine(transitions(scene));
    }
    IEnumerator transitions(string scene)
    {
        animator.SetTrigger("A");

        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(scene);
    }
    IEnumerator transitions()
    {
        animator.SetTrigger("AA");
        yield return new WaitForSeconds(1);//等待下一個畫面完成
    }
    /// <summary>
    /// Type 0 fires AA and 1 fires A; other types fire none. The callback runs 0.75 seconds into
    /// the 1.5 second coroutine.
    /// </summary>
    IEnumerator transitions(int type,Callback callback)
    {
        if (type==0)
            animator.SetTrigger("AA");
        else if (type == 1)
            animator.SetTrigger("A");
        yield return new WaitForSeconds(0.75f);//等待下一個畫面完成
        callback.Invoke();
        yield return new WaitForSeconds(0.75f);//等待下一個畫面完成

    }
}
