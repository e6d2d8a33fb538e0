/*
 * Coin pickup. When the Player touches it, one coin is added to the BackBag on "Gamecontroller"
 * and the sound plays. The coin's sprite and collider turn off at once, and the coin object is
 * destroyed 2 s later.
 */
using UnityEngine;

public class GetCoin : MonoBehaviour
{
    BackBag BackBag;
    [SerializeField] GameObject coin;
    AudioSource audio;
    void Awake()
    {
        audio = GetComponent<AudioSource>();
        BackBag = GameObject.Find("Gamecontroller").GetComponent<BackBag>();
    }

    void Update()
    {
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            BackBag.bagcoin(1);
            audio.Play();
            coin.GetComponent<SpriteRenderer>().enabled = false;
            coin.GetComponent<CapsuleCollider2D>().enabled = false;
            Destroy(coin, 2f);
        }
    }

}
