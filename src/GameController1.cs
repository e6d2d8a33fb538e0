/*
 * Runs this stage's dialogue and gameplay flow on top of GameController. Each frame, Update moves
 * GameController.clickNumber through Conversation.Talk. Lines whose Who is "act" are markers
 * ("start", "sword", "boss", "battle", "continue", "die1"...) that redirect the index, hide the
 * talk box and switch the HUD on. The static dieClick, seeBoss and pass, and the private lastShop,
 * record which one-time jumps have already happened. Died adds a boss reset and death
 * conversations to the base handling, and Level updates the skill icons from the crystal level and
 * skillManager.ElapsedTime3.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameController1 : GameController
{
    /// <summary>
    /// One-shot flag for the +3 power reward in Update. Start clears it when monsterNumber is
    /// already 0 or less on load, so a stage entered with no monsters left never pays the reward.
    /// </summary>
    private bool monsterReward = true;
    [SerializeField] Sprite BOSS;
    [SerializeField] Sprite skilL2;
    [SerializeField] Sprite skilL3;
    [SerializeField] Sprite skilL03;
    /// <summary>
    /// Start replaces these placeholder arrays. Level reads indexes 0 and 1, so each lookup must
    /// return at least two Images.
    /// </summary>
    Image[] skill2 = new Image[2];
    Image[] skill3 = new Image[2];
    [SerializeField] GameObject Fiiire;
    private Boss_Move boss;

    /// <summary>
    /// The dialogue index saved by Died before it jumps to a death conversation. Update restores it
    /// when that conversation reaches its die1, die2, die3 or "107" marker.
    /// </summary>
    public static int dieClick;
    /// <summary>
    /// True until the boss conversation has been passed. Start clears it when the saved index is
    /// already past "boss", and Update clears it on reaching "battle".
    /// </summary>
    public static bool seeBoss = true;
    /// <summary>
    /// Update calls the "Menu" transition every frame while this is true. Start resets it because a
    /// static keeps its value across scene loads.
    /// </summary>
    public static bool pass = false;
    /// <summary>
    /// True while the one-time jump from the "start" marker to just past "sword" has not yet
    /// happened.
    /// </summary>
    private bool lastShop = true;
    public GameObject wall;
    protected override void Died()
    {
        // HP is read before base.Died may change it. The death check below treats a death as just
        // handled only when HP was at or below -1000 before the call and exactly 100 after it.
        int HP = GameController.HP;

        base.Died();

        // tempTime is set by Update while the line before "dieBoss" is showing. This branch fires
        // only 1.5 to 1.6 s after that, and only if the boss is still alive. It lowers the wall,
        // returns the boss to idle at a fixed position with 360 hp, and switches the camera found
        // by name into boss mode.
        if (totalTime - tempTime > 1.5 && totalTime - tempTime < 1.6 && boss.hp > 0)
        {
            wall.SetActive(false);
            boss.status = Status.idle;
            boss.myTransform.position = new Vector2(342.2807f, 5.604996f);
            boss.hp = 360;
            boss.lowHp = false;
            GameObject.Find("主要攝影機").GetComponent<CameraController>().boss = true;
        }

        // The difference is the number of deaths since the saved count. A difference of 1, 2 or 3
        // jumps to the line after "continue", "die1" or "die2". For example, dead=5 with
        // saveDate.death=3 gives 2, so clickNumber becomes Act("die1")+1. A difference of 0 or
        // less passes the check and overwrites dieClick, but matches no case, so the index does
        // not move.
        if (dead - saveDate.death < 4 && HP <= -1000 && GameController.HP == 100)
        {
            dieClick = clickNumber;
            switch (dead - saveDate.death)
            {
                case 1:
                    clickNumber = Conversation.Act("continue") + 1;
                    break;
                case 2:
                    clickNumber = Conversation.Act("die1") + 1;
                    break;
                case 3:
                    clickNumber = Conversation.Act("die2") + 1;
                    break;
            }
        }

    }
    /// <summary>
    /// Maps the speaker of the current line to a portrait. Any other speaker, including "act"
    /// markers, gets NoImage.
    /// </summary>
    protected override void Image(string who)
    {
        switch (who)
        {
            case "red":
                _Image.sprite = red;
                break;
            case "crystal":
                _Image.sprite = crystal;
                break;
            case "BOSS":
                _Image.sprite = BOSS;
                break;
            default:
                _Image.sprite = NoImage;
                break;
        }
    }
    protected override void Start()
    {

        if (GameController.monsterNumber <= 0)
        {
            monsterReward = false;
        }

        // GetComponentsInParent returns the Image on the object itself first and then the ones on
        // its ancestors. Level uses element 1's colour as the dimmed colour.
        skill2 = GameObject.Find("Skill2").GetComponentsInParent<Image>();
        skill3 = GameObject.Find("Skill3").GetComponentsInParent<Image>();
        boss = GameObject.Find("Boss").GetComponent<Boss_Move>();
        // Sets the skill icons for the stored crystal level before base.Start runs.
        Level(backBag.CrystalLevel[0]);
        base.Start();
        seeBoss = true;
        // When resuming from a save, an index past Act("sword")+1 means the shop jump has already
        // been taken. An index past Act("boss")+1 means the boss conversation has also been seen.
        if (GameController.clickNumber > Conversation.Act("sword") + 1)
        {
            lastShop = false;
            if (GameController.clickNumber > Conversation.Act("boss") + 1)
            {
                seeBoss = false;
            }
        }

        pass = false;
    }
    protected override void Update()
    {

        // Died and the "dieBoss" auto-advance compare totalTime against tempTime.
        totalTime += Time.deltaTime;
        // Every frame starts in talk mode, with the HUD and skillManager off. The marker branch
        // below turns them back on, so the HUD shows only while the index sits on a play marker.
        Talk.SetActive(true);
        _HP.gameObject.SetActive(false);
        Skill.gameObject.SetActive(false);
        Option.gameObject.SetActive(false);
        Bag.gameObject.SetActive(false);
        Coin.gameObject.SetActive(false);
        skillManager.enabled = false;

        if ((Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return)))
        {
            // The advance key moves one line forward. It never moves past the last line and never
            // moves off an "act" line; markers are left only through the jumps below.
            if (GameController.clickNumber < Conversation.Talk.Count - 1 && Conversation.Talk[GameController.clickNumber].Who != "act")
            {
                GameController.clickNumber++;
            }
        }

        // MenuAudio with ID 1 reads menuOn to decide whether to play menu sounds.
        menuOn = GameController.shoping||BagMenu.activeSelf||System.activeSelf;

        // PlayerController.events is a one-shot trigger cleared at the end of this block. Before
        // "start", each trigger steps one line. At "start", the first trigger jumps past "sword".
        // After "start", the trigger raises the wall and, if the boss conversation has not been
        // seen, jumps past "boss".
        if (PlayerController.events)
        {
            if (GameController.clickNumber < Conversation.Act("start"))
            {
                GameController.clickNumber++;
            }
            else if (GameController.clickNumber == Conversation.Act("start"))
            {
                if (lastShop)
                {
                    GameController.clickNumber = Conversation.Act("sword") + 1;
                    lastShop = false;
                }
            }
            else
            {
                wall.SetActive(true);
                if (seeBoss)
                {
                    GameController.clickNumber = Conversation.Act("boss") + 1;

                }
            }
            PlayerController.events = false;
        }

        // The text of an "act" line is assigned too, but the talk box is hidden for those lines
        // below.
        _Text.text = Conversation.Talk[GameController.clickNumber].Say;

        if (Conversation.Talk[GameController.clickNumber].Who == "act")
        {
            if (Conversation.Talk[GameController.clickNumber].Say == "battle" && seeBoss)
            {
                seeBoss = false;
            }
            // End of a death conversation: return to the index that Died saved.
            if (GameController.clickNumber == Conversation.Act("die1") || GameController.clickNumber == Conversation.Act("die2") ||
               GameController.clickNumber == Conversation.Act("die3") || GameController.clickNumber == Conversation.Act("107"))
            {
                GameController.clickNumber = dieClick;
            }
            // The "sword" marker reroutes by progress. Before the shop jump it goes back to
            // "start". After it, the index goes to "boss"; to "battle" if the boss conversation
            // was seen; to "continue" if boss.hp is also -1000.
            if (GameController.clickNumber == Conversation.Act("sword"))
            {

                if (!lastShop)
                {
                    GameController.clickNumber = Conversation.Act("boss");
                    if (!seeBoss)
                    {
                        GameController.clickNumber = Conversation.Act("battle");
                        if (boss.hp == -1000)
                        {
                            GameController.clickNumber = Conversation.Act("continue");
                        }
                    }
                }
                else
                {
                    GameController.clickNumber = Conversation.Act("start");
                }
            }

            Talk.SetActive(false);
            // Play markers: menus, the HUD and skills are live, and Died is checked every frame.
            if (Conversation.Talk[GameController.clickNumber].Say == "end" ||
                Conversation.Talk[GameController.clickNumber].Say == "start" ||
                Conversation.Talk[GameController.clickNumber].Say == "boss" ||
                Conversation.Talk[GameController.clickNumber].Say == "battle" ||
                Conversation.Talk[GameController.clickNumber].Say == "continue")
            {

                SystemOpen();
                BagOpen();
                Shoping();

                Level(backBag.CrystalLevel[0]);

                // step 3 marks that play happened on this marker with no menu open. The block
                // after the marker branch acts on it once the index has moved past the marker.
                if (!GameController.shoping && !System.activeSelf && !BagMenu.activeSelf)
                {
                    GameController.step = 3;
                }

                _HP.gameObject.SetActive(true);
                Skill.gameObject.SetActive(true);
                skillManager.enabled = true;
                Option.gameObject.SetActive(true);
                Bag.gameObject.SetActive(true);
                Coin.gameObject.SetActive(true);

                Died();

                // Stores kills as 100 minus the monsters remaining. For example, 37 remaining
                // stores 63.
                saveDate.monsterNumber = 100 - GameController.monsterNumber;

                if (GameController.monsterNumber <= 0 && monsterReward)
                {
                    WriteNote(3);
                    GameController.power += 3;
                    monsterReward = false;
                }
            }
            // Advances off "dieBoss" once more than 1.3 s have passed since tempTime.
            if (Conversation.Talk[GameController.clickNumber].Say == "dieBoss" && totalTime - tempTime > 1.3)
            {
                GameController.clickNumber++;
            }
        }

        // Runs once, on the first frame after leaving a marker where step was set. It writes the
        // notes for that marker, zeroes skillManager, and clears step so the block does not
        // repeat.
        if (GameController.clickNumber - 1 > 0 && Conversation.Talk[GameController.clickNumber - 1].Who == "act" && GameController.step != 0)
        {
            if (Conversation.Talk[GameController.clickNumber - 1].Say == "start")
            {
                WriteNote(4);
            }
            if (Conversation.Talk[GameController.clickNumber - 1].Say == "battle")
            {
                WriteNote(5);
                WriteNote(6);
                WriteNote(7);
            }
            if (Conversation.Talk[GameController.clickNumber - 1].Say == "die3")
            {
                WriteNote(8);
                WriteNote(9);
                WriteNote(10);
            }
            skillManager.Zero();
            GameController.step = 0;
        }

        // Bounds check so the look-ahead at the next line stays inside Talk.
        if (GameController.clickNumber + 1 < Conversation.Talk.Count)
        {
            if (Conversation.Talk[GameController.clickNumber + 1].Say == "dieBoss")
            {
                // Refreshed every frame while the next line is "dieBoss". It therefore holds the
                // time of the last frame before the index reaches "dieBoss".
                tempTime = totalTime;
            }
        }

        // During death conversations (after "continue", up to and including "die3"), Died also
        // runs every frame.
        if (GameController.clickNumber > Conversation.Act("continue") && GameController.clickNumber < Conversation.Act("die3") + 1)
        {
            Died();
        }

        Image(Conversation.Talk[GameController.clickNumber].Who);

        ShowHP(GameController.HP);


        if (pass)
        {
            GetComponentInChildren<Transitions>().Transition("Menu");
        }

    }


    /// <summary>
    /// A level above 4 unlocks the skill2 icon, and a level above 9 unlocks skill3. An ElapsedTime3
    /// of 0 or above 5 counts as idle. A value in (0, 5] shows skilL03 with Fiiire.
    /// </summary>
    private void Level(int level)
    {
        if (level > 4)
        {
            skill2[0].sprite = skilL2;
            skill2[1].sprite = skilL2;
            skill2[0].color = Color.white;
        }
        if (level > 9)
        {

            if (skillManager.ElapsedTime3 > 5f || skillManager.ElapsedTime3 == 0)
            {
                Fiiire.SetActive(false);
                skill3[0].sprite = skilL3;
                skill3[1].sprite = skilL3;
                skill3[0].color = Color.white;
                skill3[1].color = skill2[1].color;
            }
        }
        if (level > 9 && skillManager.ElapsedTime3 <= 5f && skillManager.ElapsedTime3 != 0)
        {
            Fiiire.SetActive(true);
            skill3[0].sprite = skilL03;
            skill3[1].sprite = skilL03;
            skill3[1].color = Color.white;

            // From 4 s the icon blinks: every 0.08 s up to 4.5 s, then every 0.04 s. For example,
            // 4.2 gives floor(0.2/0.08)=2, which is even, so the icon is dimmed and Fiiire hidden.
            // 4.53 gives floor(0.03/0.04)=0, also dimmed.
            if (skillManager.ElapsedTime3 >= 4f)
            {
                if (skillManager.ElapsedTime3 >= 4.5)
                {
                    if (Mathf.Floor((skillManager.ElapsedTime3 - 4.5f) / 0.04f)%2==0)
                    {
                        Fiiire.SetActive(false);
                        skill3[1].color = skill2[1].color;

                        skill3[0].color = skill2[1].color;
                    }
                    else
                    {
                        Fiiire.SetActive(true);
                        skill3[1].color = Color.white;
                        skill3[0].color = Color.white;
                    }
                }
                else
                {
                    if (Mathf.Floor((skillManager.ElapsedTime3 - 4f) / 0.08f) % 2 == 0)
                    {
                        Fiiire.SetActive(false);
                        skill3[1].color = skill2[1].color;

                        skill3[0].color = skill2[1].color;
                    }
                    else
                    {
                        Fiiire.SetActive(true);
                        skill3[1].color = Color.white;
                        skill3[0].color = Color.white;
                    }
                }
            }
        }
    }
}
