/*
 * Runs a boss enemy as a per-frame state machine over Status. Update chooses between idle, walk,
 * attack1, attack2, spit and die using the horizontal gap to the object "red0", the boss's hit
 * points and the last attack used. FixedUpdate turns the walk state into velocity. Each attack
 * state counts its own timer up from zero, fires its animation trigger on the first frame, and
 * enables its hitbox objects only inside fixed time windows. ShowHP maps hp onto one of the
 * HP0–HP24 bar sprites every frame, and a "continue" start places the boss directly in its dead
 * pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Boss_Move : MonoBehaviour
{
    /// <summary>
    /// HP0 to HP24 are the health-bar frames ShowHP chooses from: HP24 is shown above 345 hp and
    /// HP0 at zero or below, with each step covering 15 hit points.
    /// </summary>
    [SerializeField]
    protected Sprite HP0;
    [SerializeField]
    protected Sprite HP1;
    [SerializeField]
    protected Sprite HP2;
    [SerializeField]
    Sprite HP3;
    [SerializeField]
    protected Sprite HP4;
    [SerializeField]
    protected Sprite HP5;
    [SerializeField]
    protected Sprite HP6;
    [SerializeField]
    protected Sprite HP7;
    [SerializeField]
    protected Sprite HP8;
    [SerializeField]
    protected Sprite HP9;
    [SerializeField]
    protected Sprite HP10;
    [SerializeField]
    protected Sprite HP11;
    [SerializeField]
    protected Sprite HP12;
    [SerializeField]
    Sprite HP13;
    [SerializeField]
    protected Sprite HP14;
    [SerializeField]
    protected Sprite HP15;
    [SerializeField]
    protected Sprite HP16;
    [SerializeField]
    protected Sprite HP17;
    [SerializeField]
    protected Sprite HP18;
    [SerializeField]
    protected Sprite HP19;
    [SerializeField]
    protected Sprite HP20;
    [SerializeField]
    protected Sprite HP21;
    [SerializeField]
    protected Sprite HP22;
    [SerializeField]
    Sprite HP23;
    [SerializeField]
    protected Sprite HP24;
    /// <summary>
    /// UI image whose sprite ShowHP swaps; it is hidden after Death's delay and in the "continue"
    /// start.
    /// </summary>
    [SerializeField]
    protected Image _HP;

    public Status status;

    /// <summary>
    /// Hitbox objects that the attack states switch on only inside their damage windows; attack2
    /// uses both Attack2 and Attack2_, and idle and die switch all four off.
    /// </summary>
    [SerializeField]
    private GameObject Attack1;
    [SerializeField]
    private GameObject Attack2;
    [SerializeField]
    private GameObject Attack2_;
    [SerializeField]
    private GameObject Attack3;

    /// <summary>
    /// Clips played by attackAudio for index 0, 1 and 2.
    /// </summary>
    [SerializeField]
    private AudioClip attack1;
    [SerializeField]
    private AudioClip attack2;
    [SerializeField]
    private AudioClip attack3;

    private AudioSource audio;

    public Transform myTransform;
    private Transform playerTransform;

    private Animator ani;
    private Rigidbody2D rig2;

    /// <summary>
    /// Seconds spent in attack1, attack2 and spit. A value of exactly 0 marks a state's first
    /// frame, which is when its animation trigger fires; idle and each state's own exit reset them.
    /// </summary>
    private float t1;
    private float t2;
    private float t3;

    /// <summary>
    /// True while the boss is to the right of the player, in which case FixedUpdate's walk moves it
    /// toward negative x.
    /// </summary>
    public bool face = true;

    [SerializeField]
    private float speed1 = 8;

    /// <summary>
    /// Starts at 360, which is 24 bar steps of 15. The value -1000 marks death as already handled,
    /// so Update starts Death only once.
    /// </summary>
    public int hp = 15 * 24;

    private GameObject wall;

    /// <summary>
    /// Last attack run: 1 for attack1, 2 for attack2, 3 for spit. Idle and walk read it so that
    /// neither attack1 nor spit is picked twice in a row.
    /// </summary>
    private int attack;
    /// <summary>
    /// Set the first time an attack2 ends below 100 hp; from then on spit becomes a choice.
    /// </summary>
    public bool lowHp;

    private void Awake()
    {
        ani = GetComponent<Animator>();
        rig2 = GetComponent<Rigidbody2D>();
        audio = GetComponent<AudioSource>();

        myTransform = transform;
        // Both lookups need these named objects to exist when Awake runs; if one is missing,
        // .transform or GetComponent throws.
        playerTransform = GameObject.Find("red0").transform;

        Attack2.SetActive(false);
        Attack2_.SetActive(false);
        // The wall's active state gates walking, the walk animation and the bar's visibility; the
        // boss turns it off once dead.
        wall = GameObject.Find("Gamecontroller").GetComponent<GameController1>().wall;
    }

    private void Start()
    {
        status = Status.idle;

        // Restores an already-defeated boss. Setting hp to -1000 up front makes Update skip the
        // Death coroutine and the second audio cut.
        if (GameController.clickNumber == Conversation.Act("continue"))
        {
            transform.position = new Vector2(338.6f,  5.604996f);
            hp = -1000;
            ani.SetBool("Boss_Die", true);
            rig2.isKinematic = true;
            GetComponent<Collider2D>().enabled = false;
            GetComponent<SpriteRenderer>().sortingOrder = 18;
            wall.SetActive(false);

            status = Status.die;

            _HP.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any index other than 0, 1 or 2 plays nothing.
    /// </summary>
    void attackAudio(int clip)
    {
        if (clip == 0)
        {
            audio.PlayOneShot(attack1);
        }
        if (clip == 1)
        {
            audio.PlayOneShot(attack2);
        }
        if(clip == 2)
        {
            audio.PlayOneShot(attack3);
        }
    }

    private void FixedUpdate()
    {
        // Only the x velocity is replaced, so gravity still acts. States other than walk and die
        // leave velocity untouched.
        if (!face && status == Status.walk)
        {
            rig2.velocity = new Vector2(speed1, rig2.velocity.y);
        }
        else if (face && status == Status.walk)
        {
            rig2.velocity = new Vector2(-speed1, rig2.velocity.y);
        }

        if(status == Status.die)
        {
            rig2.velocity = new Vector2(0, rig2.velocity.y);
        }
    }

    /// <summary>
    /// Picks the highest step whose threshold hp exceeds. Example: hp 100 fails the check against
    /// 105 (7*15) but passes the one against 90 (6*15), so HP7 shows.
    /// </summary>
    private void ShowHP(int hp)
    {
        if (hp > 0)
        {
            // Visibility is only updated while hp is positive, so after death the bar keeps the
            // hidden state that Death or Start set.
            _HP.gameObject.SetActive(wall.activeSelf && !GameController1.seeBoss);
        }
        int ratio = 15;
        if (hp > 23 * ratio)
            _HP.sprite = HP24;
        else if (hp > 22 * ratio)
            _HP.sprite = HP23;
        else if (hp > 21 * ratio)
            _HP.sprite = HP22;
        else if (hp > 20 * ratio)
            _HP.sprite = HP21;
        else if (hp > 19 * ratio)
            _HP.sprite = HP20;
        else if (hp > 18 * ratio)
            _HP.sprite = HP19;
        else if (hp > 17 * ratio)
            _HP.sprite = HP18;
        else if (hp > 16 * ratio)
            _HP.sprite = HP17;
        else if (hp > 15 * ratio)
            _HP.sprite = HP16;
        else if (hp > 14 * ratio)
            _HP.sprite = HP15;
        else if (hp > 13 * ratio)
            _HP.sprite = HP14;
        else if (hp > 12 * ratio)
            _HP.sprite = HP13;
        else if (hp > 11 * ratio)
            _HP.sprite = HP12;
        else if (hp > 10 * ratio)
            _HP.sprite = HP11;
        else if (hp > 9 * ratio)
            _HP.sprite = HP10;
        else if (hp > 8 * ratio)
            _HP.sprite = HP9;
        else if (hp > 7 * ratio)
            _HP.sprite = HP8;
        else if (hp > 6 * ratio)
            _HP.sprite = HP7;
        else if (hp > 5 * ratio)
            _HP.sprite = HP6;
        else if (hp > 4 * ratio)
            _HP.sprite = HP5;
        else if (hp > 3 * ratio)
            _HP.sprite = HP4;
        else if (hp > 2 * ratio)
            _HP.sprite = HP3;
        else if (hp > 1 * ratio)
            _HP.sprite = HP2;
        else if (hp > 0 * ratio)
            _HP.sprite = HP1;
        else
            _HP.sprite = HP0;
    }

    /// <summary>
    /// Physics and collision stop at once. After 0.5 s the bar is hidden and
    /// GameController.clickNumber moves to one past the "battle" step.
    /// </summary>
    IEnumerator Death()
    {
        rig2.isKinematic = true;
        GetComponent<Collider2D>().enabled = false;
        status = Status.die;

        yield return new WaitForSeconds(0.5f);
        _HP.gameObject.SetActive(false);
        GameController.clickNumber = Conversation.Act("battle") + 1;
    }

    void Update()
    {
        // The walk animation is off within 9.8 units or during an attack. Otherwise it follows the
        // same wall-active and not-seeBoss condition that idle uses to start walking.
        if (Mathf.Abs(myTransform.position.x - playerTransform.position.x) <= 9.8f ||
            status == Status.attack1 ||
            status == Status.attack2 ||
            status == Status.spit)
        {
            ani.SetBool("Boss_Walk", false);
        }
        else
        {
            ani.SetBool("Boss_Walk", (wall.activeSelf && !GameController1.seeBoss));
        }

        ShowHP(hp);

        // Because hp is forced to -1000 at the end of this block, Death starts only on the first
        // frame hp drops to zero or below; later frames only check the "dieBoss" step.
        if (hp <= 0)
        {
            if (hp != -1000)
            {
                StartCoroutine(Death());
                audio.enabled = false;
            }

            if (GameController.clickNumber == Conversation.Act("dieBoss"))
            {
                ani.SetBool("Boss_Die", true);
                GetComponent<SpriteRenderer>().sortingOrder = 18;
                wall.SetActive(false);
            }

            hp = -1000;
        }



        switch (status)
        {
            // Clears timers and hitboxes, then turns toward the player. The 0.3-unit dead zone
            // stops the boss flipping every frame when it is nearly aligned with the player.
            case Status.idle:
                t1 = 0;
                t2 = 0;
                t3 = 0;
                Attack2.SetActive(false);
                Attack2_.SetActive(false);
                Attack1.SetActive(false);
                Attack3.SetActive(false);

                if (myTransform.position.x - playerTransform.position.x > 0.3f)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    face = true;
                }
                if (myTransform.position.x - playerTransform.position.x < -0.3f)
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                    face = false;
                }

                // The first two branches need GameController1.seeBoss to be false. The spit branch
                // is reached only when neither of them applies, and it also needs lowHp, a gap of
                // at most 25 and a last attack other than spit. If nothing matches, the boss stays
                // idle.
                if (!GameController1.seeBoss && wall.activeSelf && Mathf.Abs(myTransform.position.x - playerTransform.position.x) > 9.8f)
                {
                    status = Status.walk;
                }
                else if (!GameController1.seeBoss && Mathf.Abs(myTransform.position.x - playerTransform.position.x) <= 9.8f)
                {
                    // Example: with hp 200 and a last attack of 2, attack1 runs; the next time
                    // idle runs, attack is 1, so attack2 follows.
                    if (hp < 240 && attack != 1)
                        status = Status.attack1;
                    else
                        status = Status.attack2;
                }
                else if (Mathf.Abs(myTransform.position.x - playerTransform.position.x) <= 25f && lowHp && attack != 3)
                {
                    status = Status.spit;
                }
                break;
            case Status.walk:
                if (myTransform.position.x - playerTransform.position.x > 0.3f)
                {
                    transform.localScale = new Vector3(1, 1, 1);
                    face = true;
                }
                if (myTransform.position.x - playerTransform.position.x < -0.3f)
                {
                    transform.localScale = new Vector3(-1, 1, 1);
                    face = false;
                }

                // Spit is checked before the 9.8 check, so within 9.8 units attack2 overwrites it.
                if (Mathf.Abs(myTransform.position.x - playerTransform.position.x) <= 25f && lowHp && attack != 3)
                {
                    status = Status.spit;
                }

                if (Mathf.Abs(myTransform.position.x - playerTransform.position.x) <= 9.8f)
                {
                    status = Status.attack2;
                }
                break;
            case Status.attack2:
                // Timeline: the trigger fires at 0, Attack2 is on from 1.1 to 1.2 s, Attack2_ is
                // on from 1.1 to 1.4 s, and the state ends after 2.2 s.
                attack = 2;
                if (t2 == 0)
                    ani.SetTrigger("Boss_Attack2");
                t2 += Time.deltaTime;

                if (t2 > 1.1f && t2 < 1.4f)
                {
                    if (t2 < 1.2f)
                        Attack2.SetActive(true);
                    else
                        Attack2.SetActive(false);
                    Attack2_.SetActive(true);
                }
                else
                {
                    Attack2.SetActive(false);
                    Attack2_.SetActive(false);
                }

                if (t2 > 2.2f)
                {
                    // The first attack2 to end below 100 hp turns the boss toward the player and
                    // goes straight into spit. Setting lowHp means this forced spit happens only
                    // once.
                    if (hp < 100 && !lowHp)
                    {
                        if (myTransform.position.x - playerTransform.position.x > 0.3f)
                        {
                            transform.localScale = new Vector3(1, 1, 1);
                            face = true;
                        }
                        if (myTransform.position.x - playerTransform.position.x < -0.3f)
                        {
                            transform.localScale = new Vector3(-1, 1, 1);
                            face = false;
                        }
                        status = Status.spit;
                        lowHp = true;
                    }
                    else
                        status = Status.idle;
                    // Resetting the timer to 0 lets the trigger fire again on the next attack2.
                    t2 = 0;
                }

                break;
            case Status.attack1:
                // Attack1 is live only between 1.0 and 1.1 s; the state returns to idle after 1.5
                // s.
                attack = 1;

                if (t1 == 0)
                    ani.SetTrigger("Boss_Attack1");
                t1 += Time.deltaTime;

                if (t1 > 1f && t1 < 1.1f)
                {
                    Attack1.SetActive(true);
                }
                else
                {
                    Attack1.SetActive(false);
                }

                if (t1 > 1.5f)
                {
                    status = Status.idle;
                    t1 = 0;
                }
                break;
            case Status.spit:
                // Attack3 is live from 1.1 to 3.5 s while it sweeps; the state returns to idle
                // after 4.8 s.
                attack = 3;
                if (t3 == 0)
                    ani.SetTrigger("Boss_Spit");
                t3 += Time.deltaTime;

                if (t3 > 1.1f && t3 < 3.5f)
                {
                    Attack3.SetActive(true);
                    // Progress is (t3 - 1.1) / 2.4, which runs from 0 to 1 across the window, so
                    // the angle sweeps from 60 to 0 degrees, or from -60 to 0 when facing the
                    // other way. Example: at t3 2.3, progress is 0.5, giving 30 or -30.
                    if (face)
                        Attack3.transform.rotation = Quaternion.Euler(0, 0, 60 - 60 * ((t3 - 1.1f) / 2.4f));
                    else
                        Attack3.transform.rotation = Quaternion.Euler(0, 0, -60 + 60 * ((t3 - 1.1f) / 2.4f));
                }
                else
                {
                    Attack3.SetActive(false);
                }

                if (t3 > 4.8f)
                {
                    status = Status.idle;
                    t3 = 0;
                }
                break;
            case Status.die:
                // Re-applied every frame so no hitbox or walk animation survives into the dead
                // state.
                ani.SetBool("Boss_Walk", false);
                Attack2.SetActive(false);
                Attack2_.SetActive(false);
                Attack1.SetActive(false);
                Attack3.SetActive(false);
                break;
        }

        // IgnoreLayerCollision is a global Physics2D setting; it switches off collisions between
        // layers 1 and 4 for every object, not just this one.
        Physics2D.IgnoreLayerCollision(1, 4);
    }
}
