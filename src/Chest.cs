/*
 * Gives the player one weapon and plays the opening animation the first time they touch the chest,
 * then marks the chest as opened.
 */
using UnityEngine;

public class Chest : MonoBehaviour
{
    private Animator animator;
    [SerializeField]
    private int weapon;
    public bool opened;
    private void Awake()
    {
        animator = GetComponent<Animator>();
        if (opened)
        {
            animator.Play("Close");
        }
    }
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag== "Player" && !opened)
        {
            animator.SetTrigger("Open");
            // Weapon indexes under 4 add an entry from Weapon.weapons. Any other value still opens
            // the chest but adds nothing.
            if (weapon < 4)
            {
                GameController.weapons.Add(Weapon.weapons[weapon]);
            }
            opened = true;
        }
    }
}
