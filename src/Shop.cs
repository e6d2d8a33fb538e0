/*
 * Runs a keyboard-driven shop and save menu for a trigger zone. Update drives the main menu while
 * the static GameController.shoping flag is on and the player is inside, and starts the shopMenu
 * or saveMenu coroutine; saveMenu may start check to confirm overwriting a slot. They share the
 * integer menuState as a hand-off: each reads keys only in its own state and gives control back by
 * setting a state the caller converts. Trades go through BackBag and GameController.weapons, and
 * saves through PlayerPrefs and gameController.Saving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Shop : MonoBehaviour
{
    [SerializeField]
    private GameObject Store;
    [SerializeField]
    private GameController gameController;
    /// <summary>
    /// Label written into a slot's shop key and shown under the current play time.
    /// </summary>
    [SerializeField]
    private string shopName;
    /// <summary>
    /// item1 is the cookie price in coins; item2 and item3 are indexes into Weapon.weapons, where 0
    /// hides that entry and blocks buying it.
    /// </summary>
    [SerializeField]
    private int item1,item2,item3;

    /// <summary>
    /// 0 is the main menu. 7 then 8 is the shop list, and 1 then 2 is the save list. 4 then 5 is
    /// the overwrite prompt, which returns 6 so the save list takes 2 again. 3 and the starting 10
    /// are turned into 0 by Update.
    /// </summary>
    private int menuState = 10;
    private RectTransform choose1, choose2,choose3, choose4;
    private GameObject Save,Check,Shop2;
    private TMP_Text save0, save1, save2, save3,coin;
    private TMP_Text weapon0 ,weapon1 ,weapon2,bag1,bag2,bag3,bag4;
    private float time0,time1, time2;
    /// <summary>
    /// menuIndex 0 to 2 picks shop, save or leave; saveIndex 0 to 2 picks a slot and 3 is back;
    /// checkIndex 1 confirms. goodsIndex encodes a grid: 0 to 2 are cookie, item2 and item3, 3 is
    /// back, and 10, 11, 20 and 21 sell weapons[1] to [4].
    /// </summary>
    private int menuIndex, saveIndex, checkIndex, goodsIndex;
    BackBag BackBag;
    KeyCode EnterKey;
    bool OpenStore;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameController.shop = true;
            OpenStore = true;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GameController.shop = false;
            OpenStore = false;
        }
    }
    /// <summary>
    /// GameObject.Find only returns active objects, so these lookups must run before Start hides
    /// Save, Check and shop2; a missing name throws here.
    /// </summary>
    void Awake()
    {
        Shop2 = GameObject.Find("shop2");
        Save = GameObject.Find("Save");
        Check = GameObject.Find("Check");
        save0 = GameObject.Find("save0").GetComponent<TMP_Text>();
        save1 = GameObject.Find("save1").GetComponent<TMP_Text>();
        save2 = GameObject.Find("save2").GetComponent<TMP_Text>();
        save3 = GameObject.Find("save3").GetComponent<TMP_Text>();
        coin= GameObject.Find("coin").GetComponent<TMP_Text>();

        weapon0 = GameObject.Find("weapon0").GetComponent<TMP_Text>();
        // weapon1 and weapon2 are the texts for item2 and item3, found under those names.
        weapon1 = GameObject.Find("item2").GetComponent<TMP_Text>();
        weapon2 = GameObject.Find("item3").GetComponent<TMP_Text>();
        bag1= GameObject.Find("bag1").GetComponent<TMP_Text>();
        bag2= GameObject.Find("bag2").GetComponent<TMP_Text>();
        bag3= GameObject.Find("bag3").GetComponent<TMP_Text>();
        bag4= GameObject.Find("bag4").GetComponent<TMP_Text>();


        choose1 = GameObject.Find("choose1").GetComponent<RectTransform>();
        choose2 = GameObject.Find("choose2").GetComponent<RectTransform>();
        choose3 = GameObject.Find("choose3").GetComponent<RectTransform>();
        choose4 = GameObject.Find("choose4").GetComponent<RectTransform>();
        BackBag = GameObject.Find("Gamecontroller").GetComponent<BackBag>();
        EnterKey = KeyController.EnterKey;

    }
    void Start()
    {
        Check.SetActive(false);
        Save.SetActive(false);
        Shop2.SetActive(false);


    }
    void Update()
    {
        Store.SetActive(GameController.shoping);
 
        
        if (GameController.shoping && OpenStore)
        {
            // Main-menu rows sit 150 units apart, so choose1 steps by 150 as menuIndex moves
            // within 0 to 2.
            if (Input.GetKeyDown(KeyCode.DownArrow) && menuIndex < 2 && menuState == 0)
            {
                menuIndex++;
                choose1.anchoredPosition += new Vector2(0, -150);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow) && menuIndex > 0 && menuState == 0)
            {
                menuIndex--;
                choose1.anchoredPosition += new Vector2(0, 150);
            }
            // Closing puts the cursor back on row 0 and menuState back to 10.
            if (Input.GetKeyDown(KeyCode.Escape) && menuState == 0)
            {
                menuIndex = 0;
                menuState = 10;
                
                choose1.anchoredPosition = new Vector3(0, 150, 0);
                GameController.shoping = false;
                return;
            }

            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (menuState == 0)
                {
                    switch (menuIndex)
                    {
                        case 0:
                           // A nonzero state stops Update reading main-menu keys; the coroutine
                           // turns 7 into 8 on its first resumed pass and only then reads keys.
                           menuState = 7; StartCoroutine(shopMenu());
                            break;
                        case 1:
                            menuState = 1; StartCoroutine(saveMenu());
                            break;
                        case 2:
                            menuIndex = 0;
                            menuState = 10;
                            choose1.anchoredPosition = new Vector3(0, 150, 0);
                            GameController.shoping = false;
                            return;
                    }
                }
            }
            // This runs after the key checks, so the frame in which 3 or 10 becomes 0 reads no
            // main-menu keys.
            if (menuState == 3|| menuState == 10)
            {
                menuState = 0;
            }

        }
    }

    /// <summary>
    /// Owns the goods grid while menuState is 7 or 8 and ends with menuState 3 on Escape or the
    /// back entry. BackBag.shopbagChange is called on open and after each weapon trade.
    /// </summary>
    IEnumerator shopMenu()
    {
        Shop2.SetActive(true);
        
        // An item2 or item3 of 0 hides its text, and the Enter handler also refuses it.
        if (item2 == 0)
            weapon1.enabled = false;
        else
            weapon1.enabled = true;

        if (item3 == 0)
            weapon2.enabled = false;
        else
            weapon2.enabled = true;

        BackBag.shopbagChange();
        
        while (menuState > 6)
        {
            yield return null;

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                // Down works from 0, 1 and 2 (2 reaches 3, the back entry) and from the top sell
                // rows 10 and 20, only in state 8.
                if (goodsIndex < 3 || goodsIndex == 10||goodsIndex == 20)
                {
                    if (menuState == 8)
                    {
                        goodsIndex++;
                        // Moving onto back also shrinks choose4 by 80 by 40, which Up or Escape
                        // from 3 undoes; rows are 115 apart on the left and 120 in the sell
                        // columns.
                        if (goodsIndex == 3)
                        {
                            choose4.anchoredPosition += new Vector2(0, -95);
                            choose4.sizeDelta += new Vector2(-80, -40);
                        }
                        else if (goodsIndex == 11 || goodsIndex == 21)
                        {
                            choose4.anchoredPosition += new Vector2(0, -120);
                        }
                        else
                        {
                            choose4.anchoredPosition += new Vector2(0, -115);
                        }
                    }
                }
            }
            // goodsIndex % 10 > 0 allows Up from 1, 2, 3, 11 and 21, the entries that have a row
            // above.
            if (Input.GetKeyDown(KeyCode.UpArrow) && goodsIndex % 10 > 0 && menuState == 8)
            {
                goodsIndex--;
                if (goodsIndex == 2)
                {
                    choose4.anchoredPosition += new Vector2(0, 95);
                    choose4.sizeDelta += new Vector2(80, 40);
                }
                else if (goodsIndex == 10 || goodsIndex == 20)
                {
                    choose4.anchoredPosition += new Vector2(0, 120);
                }
                else
                {
                    choose4.anchoredPosition += new Vector2(0, 115);
                }
            }
            // Right works from 0, 1, 2, 10 and 11; 0 and 1 both land on 10, mapping three buy rows
            // onto two sell rows.
            if (Input.GetKeyDown(KeyCode.RightArrow) && goodsIndex % 10 < 3 && goodsIndex < 20 && menuState == 8)
            {
                switch (goodsIndex)
                {
                    case 0:
                    case 1:
                        goodsIndex = 10;
                        choose4.anchoredPosition = new Vector2(510, -20);
                        break;
                    case 2:
                        goodsIndex = 11;
                        choose4.anchoredPosition = new Vector2(510, -140);
                        break;
                    case 10:
                        goodsIndex = 20;
                        choose4.anchoredPosition = new Vector2(810, -20);
                        break;
                    case 11:
                        goodsIndex = 21;
                        choose4.anchoredPosition = new Vector2(810, -140);
                        break;
                }
            }
            // Left reverses Right, but 10 returns to 1 rather than 0, so from 0 Right then Left
            // ends on item2.
            if (Input.GetKeyDown(KeyCode.LeftArrow) && goodsIndex > 9 && menuState == 8)
            {
                switch (goodsIndex)
                {
                    case 10:
                        goodsIndex = 1;
                        choose4.anchoredPosition = new Vector2(180, 15);
                        break;
                    case 11:
                        goodsIndex = 2;
                        choose4.anchoredPosition = new Vector2(180, -100);
                        break;
                    case 20:
                        goodsIndex = 10;
                        choose4.anchoredPosition = new Vector2(510, -20);
                        break;
                    case 21:
                        goodsIndex = 11;
                        choose4.anchoredPosition = new Vector2(510, -140);
                        break;
                }
            }
            // Escape moves choose4 to the cookie row, restores its 280 by 120 size if back was
            // selected, and hands menuState 3 to Update.
            if (Input.GetKeyDown(KeyCode.Escape) && menuState == 8)
            {
                if (goodsIndex == 3)
                {
                    choose4.sizeDelta = new Vector2(280, 120);
                }
                choose4.anchoredPosition = new Vector2(180, 130);
                goodsIndex = 0;
                menuState = 3;
                Shop2.SetActive(false);
                yield break;
            }
            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (menuState == 8)
                {
                    switch (goodsIndex)
                    {
                        case 0:
                            // A cookie costs item1 coins; with too few coins nothing happens.
                            if (BackBag.coin >= item1)
                            {
                                BackBag.bagcoin(-item1);
                                BackBag.bagcookie(1);
                            }
                            break;
                        case 1:
                            // Buying needs the price in coins, fewer than five carried weapons and
                            // a nonzero index; the Weapon is appended to GameController.weapons.
                            if (BackBag.coin >= Weapon.weapons[item2].buy && GameController.weapons.Count < 5 && item2 != 0)
                            {
                                BackBag.bagcoin(-Weapon.weapons[item2].buy);
                                GameController.weapons.Add(Weapon.weapons[item2]);
                                BackBag.shopbagChange();
                            }
                            break;
                        case 2:
                            if (BackBag.coin >= Weapon.weapons[item3].buy && GameController.weapons.Count < 5 && item3 != 0)
                            {
                                BackBag.bagcoin(-Weapon.weapons[item3].buy);
                                GameController.weapons.Add(Weapon.weapons[item3]);
                                BackBag.shopbagChange();
                            }
                            break;
                        // Sell entries pay the sold price for list positions 1 to 4; position 0
                        // has no entry. RemoveAt shifts later weapons down, so selling at 11 with
                        // four weapons moves weapons[3] into position 2.
                        case 10:
                            if (GameController.weapons.Count > 1)
                            {
                                BackBag.bagcoin(GameController.weapons[1].sold);
                                GameController.weapons.RemoveAt(1);
                                BackBag.shopbagChange();
                            }
                            break;
                        case 11:
                            if (GameController.weapons.Count > 2)
                            {
                                BackBag.bagcoin(GameController.weapons[2].sold);
                                GameController.weapons.RemoveAt(2);
                                BackBag.shopbagChange();
                            }
                            break;
                        case 20:
                            if (GameController.weapons.Count > 3)
                            {
                                BackBag.bagcoin(GameController.weapons[3].sold);
                                GameController.weapons.RemoveAt(3);
                                BackBag.shopbagChange();
                            }
                            break;
                        case 21:
                            if (GameController.weapons.Count > 4)
                            {
                                BackBag.bagcoin(GameController.weapons[4].sold);
                                GameController.weapons.RemoveAt(4);
                                BackBag.shopbagChange();
                            }
                            break;
                        case 3:
                            goodsIndex = 0;
                            menuState = 3;
                            choose4.anchoredPosition = new Vector2(180, 130);
                            choose4.sizeDelta = new Vector2(280, 120);
                            Shop2.SetActive(false);
                            yield break;
                    }

                }
            }
            if (menuState == 7)
            {
                menuState = 8;
            }
        }

    }

    /// <summary>
    /// Loops while menuState is 1 to 6, so it keeps refreshing slot texts while check owns 4 and 5;
    /// its keys act only in state 2.
    /// </summary>
    IEnumerator saveMenu()
    {
        Save.SetActive(true);
        while (menuState > 0 && menuState<7)
        {
            // Slot times are reread every pass, so an overwrite shows at once; a missing key reads
            // as 0.
            time0 = PlayerPrefs.GetFloat("timea0", 0);
            time1 = PlayerPrefs.GetFloat("timea1", 0);
            time2 = PlayerPrefs.GetFloat("timea2", 0);
            // save0 shows this run's total time and shop name; the yielded value is the assigned
            // string, and the rest runs on a later frame. For totalTime 3725: hours floor(1.03)=1,
            // minutes floor(125/60)=2, seconds 5, giving 01:02:05.
            yield return save0.text = string.Format("{0:00}:{1:00}", Mathf.Floor(gameController.totalTime / 3600), Mathf.Floor(gameController.totalTime % 3600 / 60))
                + string.Format(":{0:00}\n{1}", Mathf.Floor(gameController.totalTime % 60), shopName);
            // save1 to save3 show slots a0 to a2; an empty slot shows 00:00:00 and a blank name.
            save1.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time0 / 3600), Mathf.Floor(time0 % 3600 / 60), Mathf.Floor(time0 % 60),
               PlayerPrefs.GetString("shopa0", " "));
            
             save2.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time1 / 3600), Mathf.Floor(time1 % 3600 / 60), Mathf.Floor(time1 % 60),
               PlayerPrefs.GetString("shopa1", " "));
            
             save3.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time2 / 3600), Mathf.Floor(time2 % 3600 / 60), Mathf.Floor(time2 % 60),
               PlayerPrefs.GetString("shopa2", " "));

            if (Input.GetKeyDown(KeyCode.DownArrow) && saveIndex < 2 && menuState == 2)
            {
                saveIndex++;
                choose2.anchoredPosition += new Vector2(0, -150);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow) && saveIndex > 0 && saveIndex < 3 && menuState == 2)
            {
                saveIndex--;
                choose2.anchoredPosition += new Vector2(0, 150);
            }
            // Row i sits at y = 150 - 150i, so adding 150*saveIndex - 250 puts back at y = -100
            // from any row.
            if (Input.GetKeyDown(KeyCode.RightArrow) && saveIndex < 3 && menuState == 2)
            {
                choose2.anchoredPosition += new Vector2(500, 150 * saveIndex - 250);
                choose2.sizeDelta += new Vector2(-200, -70);
                saveIndex = 3;
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && saveIndex == 3 && menuState == 2)
            {
                saveIndex = 0;
                choose2.sizeDelta += new Vector2(200, 70);
                choose2.anchoredPosition += new Vector2(-500, 250);
            }
            // Escape puts choose2 back on slot 0 at normal size and hands menuState 3 to Update.
            if (Input.GetKeyDown(KeyCode.Escape) && menuState == 2)
            {
                if (saveIndex == 3)
                {
                    choose2.sizeDelta += new Vector2(200, 70);
                }
                choose2.anchoredPosition = new Vector2(250, 150);
                saveIndex = 0;
                menuState = 3;
                Save.SetActive(false);
                yield break;
            }
            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (menuState == 2)
                {
                    switch (saveIndex)
                    {
                        case 0:
                            // A slot whose shop key is non-empty needs confirming through check;
                            // an empty one is written at once with this shop's name.
                            if (PlayerPrefs.GetString("shopa0", "") != "")
                            {
                                menuState = 4;
                                // check runs to its first yield inside this call; menuState 4
                                // keeps this loop's keys off until check returns 6.
                                StartCoroutine(check("a0"));
                            }
                            else
                            {
                                PlayerPrefs.SetString("shopa0", shopName);
                                gameController.Saving("a0");
                            }
                            break;
                        case 1:
                            if (PlayerPrefs.GetString("shopa1", "") != "")
                            {
                                menuState = 4;
                                StartCoroutine(check("a1"));
                            }
                            else
                            {
                                PlayerPrefs.SetString("shopa1", shopName);
                                gameController.Saving("a1");
                            }
                            break;
                        case 2:
                            if (PlayerPrefs.GetString("shopa2", "") != "")
                            {
                                menuState = 4;
                                StartCoroutine(check("a2"));
                            }
                            else
                            {
                                PlayerPrefs.SetString("shopa2", shopName);
                                gameController.Saving("a2");
                            }
                            break;
                        case 3:
                            saveIndex = 0;
                            menuState = 3;
                            choose2.anchoredPosition = new Vector2(250, 150);
                            choose2.sizeDelta += new Vector2(200, 70);
                            Save.SetActive(false);
                            yield break;
                    }

                }

            }

            // 1 is the opening state and 6 the return from check; both become 2 only after this
            // pass skipped its keys.
            if (menuState == 1 || menuState == 6)
            {
                menuState = 2;
            }
        }

    }


    /// <summary>
    /// Asks whether to overwrite slot a0, a1 or a2; it owns menuState 4 and 5 and always hands back
    /// 6, which saveMenu turns into 2.
    /// </summary>
    IEnumerator check(string slot)
    {
        Check.SetActive(true);
        while (menuState == 5 || menuState == 4)
        {
            yield return null;
            // checkIndex starts at 0, which saves nothing; Left selects 1 and Right returns to 0,
            // moving choose3 by 200 units each way.
            if (Input.GetKeyDown(KeyCode.RightArrow) && checkIndex > 0 && menuState == 5)
            {
                checkIndex = 0;
                choose3.anchoredPosition += new Vector2(200, 0);
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && checkIndex < 1 && menuState == 5)
            {
                checkIndex = 1;
                choose3.anchoredPosition += new Vector2(-200, 0);
            }
            if (Input.GetKeyDown(KeyCode.Escape) && menuState == 5)
            {
                choose3.anchoredPosition = new Vector2(100, 15);
                checkIndex = 0;
                menuState = 6;
                Check.SetActive(false);
                yield break;
            }
            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (menuState == 5)
                {
                    if (checkIndex == 1)
                    {
                        PlayerPrefs.SetString("shop" + slot, shopName);
                        // nowpage for this slot copies the nowpage of the slot named by choose, or
                        // 0 when choose is empty; choose a2 with nowpagea2 = 4 writes 4.
                        PlayerPrefs.SetInt("nowpage" + slot,
                               PlayerPrefs.GetString("choose") == "" ? 0 : PlayerPrefs.GetInt("nowpage" + PlayerPrefs.GetString("choose")));
                        gameController.Saving(slot);
                    }
                    checkIndex = 0;
                    menuState = 6;
                    choose3.anchoredPosition = new Vector2(100, 15);
                    Check.SetActive(false);
                    yield break;
                }
            }
            if (menuState == 4)
            {
                menuState = 5;
            }
        }
    }
}
