/*
 * Plays the move sound on arrow keys and the confirm sound on Enter, but only when menuOn allows
 * it. ID 0 always allows it, ID 1 follows GameController.menuOn, and any other ID stays silent.
 * Awake looks up "Gamecontroller" only for ID 1, because only that case reads it.
 */
using UnityEngine;

public class MenuAudio : MonoBehaviour
{
    [SerializeField] AudioClip move;
    [SerializeField] AudioClip z;
    AudioSource audio;
    GameController gameController;
    /// <summary>
    /// Set in the Inspector. It selects the case in menuOn.
    /// </summary>
    [SerializeField] int ID;
    void Awake()
    {
        audio = GetComponent<AudioSource>();
        if (ID == 1)
        {
            gameController = GameObject.Find("Gamecontroller").GetComponent<GameController>();
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || 
            Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (menuOn(ID))
            {
                audio.PlayOneShot(move);
            }
        }

        if (Input.GetKeyDown(KeyController.EnterKey)||Input.GetKeyDown(KeyCode.Return))
        {
            if (menuOn(ID))
            {
                audio.PlayOneShot(z);
            }
        }
    }

    bool menuOn(int id)
    {
        switch (id)
        {
            case 0:
                return true;
                
            case 1:
                if (gameController.menuOn)
                {
                    return true;
                }
                else
                {
                    return false;
                }
                
            default:
                return false;
        }
    }
}
