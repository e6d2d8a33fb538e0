/*
 * Runs a stage: loads the chosen save slot into the static story, weapon and HP state, and keeps
 * the HUD, the bag, the system panel, the shop's opening, death and revival, and saving.
 * GameController1 adds the story on top of it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using GalriTor;

public class GameController : MonoBehaviour
{
    public static int clickNumber;
    public static int monsterNumber = 100;
    public static List<Weapon> weapons = new List<Weapon>();
    public static int HP = 100;
    public static int step;
    public static int power;
    public static bool shoping;
    public static bool shop;

    public SaveDate saveDate;
    public float totalTime;
    // The time of the last death; with none yet, its timers have long run out.
    protected float tempTime = -2;
    protected int dead;
    public bool menuOn;
    protected BackBag backBag;
    protected SkillManager skillManager;
    protected KeyCode EnterKey;

    [SerializeField] protected TMP_Text _Text;
    [SerializeField] protected Image _Image;
    [SerializeField] protected Sprite red;
    [SerializeField] protected Sprite crystal;
    [SerializeField] protected Sprite NoImage;
    [SerializeField] protected GameObject Talk;
    [SerializeField] protected Image _HP;
    [SerializeField] protected Image Skill;
    [SerializeField] protected Image Option;
    [SerializeField] protected Image Bag;
    [SerializeField] protected Image Coin;
    [SerializeField] protected GameObject BagMenu;
    [SerializeField] protected GameObject System;
    [SerializeField] RectTransform bagChoose;

    Transform player;
    int bagIndex;

    void Awake()
    {
        string slot = PlayerPrefs.GetString("choose", "");
        string json = PlayerPrefs.GetString(slot, "");
        if (json != "")
        {
            saveDate = JsonUtility.FromJson<SaveDate>(json);
            totalTime = PlayerPrefs.GetFloat("time" + slot, 0);
        }
        else
        {
            saveDate = new SaveDate { weapon = new List<int>(), CrystalLevel = new List<int> { 0 }, crystal = 0, note = "0,1,2" };
        }

        clickNumber = saveDate.clickNumber;
        weapons = saveDate.weapon.ConvertAll(n => Weapon.weapons[n]);
        monsterNumber = 100 - saveDate.monsterNumber;
        power = saveDate.power;
        HP = 100;
        dead = saveDate.dead;
        step = 0;
        shop = shoping = false;

        backBag = GetComponent<BackBag>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        skillManager = player.GetComponent<SkillManager>();
        EnterKey = KeyController.EnterKey;
    }

    protected virtual void Start()
    {
        if (saveDate.position != Vector2.zero)
        {
            player.position = saveDate.position;
        }
        GetComponentInChildren<Transitions>().Transition(0);
    }

    protected virtual void Update()
    {
    }

    protected virtual void Died()
    {
        if (HP <= 0 && HP > -1000)
        {
            HP = -1000;
            dead++;
            tempTime = totalTime;
        }
        if (HP <= -1000 && totalTime - tempTime > 2)
        {
            HP = 100;
        }
    }

    protected virtual void Image(string who)
    {
    }

    protected void ShowHP(int hp)
    {
        _HP.fillAmount = hp / 100f;
    }

    protected void WriteNote(int n)
    {
        if (("," + saveDate.note + ",").Contains("," + n + ","))
        {
            return;
        }
        saveDate.note = string.IsNullOrEmpty(saveDate.note) ? n.ToString() : saveDate.note + "," + n;
    }

    public void Saving(string slot)
    {
        saveDate.coin = backBag.coin;
        saveDate.cookie = backBag.cookie;
        saveDate.crystal = backBag.crystal;
        saveDate.CrystalLevel = backBag.CrystalLevel;
        saveDate.weapon = weapons.ConvertAll(w => w.No);
        saveDate.position = player.position;
        saveDate.clickNumber = clickNumber;
        saveDate.dead = dead;
        saveDate.power = power;
        saveDate.monsterNumber = 100 - monsterNumber;

        PlayerPrefs.SetString(slot, JsonUtility.ToJson(saveDate));
        PlayerPrefs.SetFloat("time" + slot, totalTime);
        PlayerPrefs.SetString("choose", slot);
    }

    protected void Shoping()
    {
        if (shop && !menuOn && (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return)))
        {
            shoping = true;
            step = 1;
        }
    }

    protected void BagOpen()
    {
        if (Input.GetKeyDown(KeyController.BagKey) && !shoping && !System.activeSelf)
        {
            BagMenu.SetActive(!BagMenu.activeSelf);
            step = 1;
            bagChoose.anchoredPosition += new Vector2(0, 115 * bagIndex);
            bagIndex = 0;
            backBag.bagChange();
            return;
        }
        if (!BagMenu.activeSelf)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.DownArrow) && bagIndex < 4)
        {
            bagIndex++;
            bagChoose.anchoredPosition += new Vector2(0, -115);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && bagIndex > 0)
        {
            bagIndex--;
            bagChoose.anchoredPosition += new Vector2(0, 115);
        }
        if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
        {
            if (bagIndex == 0)
            {
                backBag.bagcookie(-1);
                backBag.bagChange();
            }
            else if (bagIndex < weapons.Count)
            {
                Weapon weapon = weapons[bagIndex];
                weapons[bagIndex] = weapons[0];
                weapons[0] = weapon;
                backBag.bagChange();
                backBag.shopbagChange();
            }
        }
    }

    protected void SystemOpen()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !shoping && !BagMenu.activeSelf)
        {
            System.SetActive(!System.activeSelf);
            step = 1;
        }
        else if (System.activeSelf && (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return)))
        {
            GameController1.pass = true;
        }
    }
}
