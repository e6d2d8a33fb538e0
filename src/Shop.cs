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
    [SerializeField]
    private string shopName;
    [SerializeField]
    private int item1,item2,item3;

    private int aa = 10;
    private RectTransform choose1, choose2,choose3, choose4;
    private GameObject Save,Check,Shop2;
    private TMP_Text save0, save1, save2, save3,coin;
    private TMP_Text weapon0 ,weapon1 ,weapon2,bag1,bag2,bag3,bag4;
    private float time0,time1, time2;
    private int a1, a2, a3, a4;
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
            if (Input.GetKeyDown(KeyCode.DownArrow) && a1 < 2 && aa == 0)
            {
                a1++;
                choose1.anchoredPosition += new Vector2(0, -150);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow) && a1 > 0 && aa == 0)
            {
                a1--;
                choose1.anchoredPosition += new Vector2(0, 150);
            }
            if (Input.GetKeyDown(KeyCode.Escape) && aa == 0)
            {
                a1 = 0;
                aa = 10;
                
                choose1.anchoredPosition = new Vector3(0, 150, 0);
                GameController.shoping = false;
                return;
            }

            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (aa == 0)
                {
                    switch (a1)
                    {
                        case 0:
                           aa = 7; StartCoroutine(shopMenu());
                            break;
                        case 1:
                            aa = 1; StartCoroutine(saveMenu());
                            break;
                        case 2:
                            a1 = 0;
                            aa = 10;
                            choose1.anchoredPosition = new Vector3(0, 150, 0);
                            GameController.shoping = false;
                            return;
                    }
                }
            }
            if (aa == 3|| aa == 10)
            {
                aa = 0;
            }

        }
    }

    IEnumerator shopMenu()
    {
        Shop2.SetActive(true);
        
        if (item2 == 0)
            weapon1.enabled = false;
        else
            weapon1.enabled = true;

        if (item3 == 0)
            weapon2.enabled = false;
        else
            weapon2.enabled = true;

        BackBag.shopbagChange();
        
        while (aa > 6)
        {
            yield return null;

            if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (a4 < 3 || a4 == 10||a4 == 20)
                {
                    if (aa == 8)
                    {
                        a4++;
                        if (a4 == 3)
                        {
                            choose4.anchoredPosition += new Vector2(0, -95);
                            choose4.sizeDelta += new Vector2(-80, -40);
                        }
                        else if (a4 == 11 || a4 == 21)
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
            if (Input.GetKeyDown(KeyCode.UpArrow) && a4 % 10 > 0 && aa == 8)
            {
                a4--;
                if (a4 == 2)
                {
                    choose4.anchoredPosition += new Vector2(0, 95);
                    choose4.sizeDelta += new Vector2(80, 40);
                }
                else if (a4 == 10 || a4 == 20)
                {
                    choose4.anchoredPosition += new Vector2(0, 120);
                }
                else
                {
                    choose4.anchoredPosition += new Vector2(0, 115);
                }
            }
            if (Input.GetKeyDown(KeyCode.RightArrow) && a4 % 10 < 3 && a4 < 20 && aa == 8)
            {
                switch (a4)
                {
                    case 0:
                    case 1:
                        a4 = 10;
                        choose4.anchoredPosition = new Vector2(510, -20);
                        break;
                    case 2:
                        a4 = 11;
                        choose4.anchoredPosition = new Vector2(510, -140);
                        break;
                    case 10:
                        a4 = 20;
                        choose4.anchoredPosition = new Vector2(810, -20);
                        break;
                    case 11:
                        a4 = 21;
                        choose4.anchoredPosition = new Vector2(810, -140);
                        break;
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && a4 > 9 && aa == 8)
            {
                switch (a4)
                {
                    case 10:
                        a4 = 1;
                        choose4.anchoredPosition = new Vector2(180, 15);
                        break;
                    case 11:
                        a4 = 2;
                        choose4.anchoredPosition = new Vector2(180, -100);
                        break;
                    case 20:
                        a4 = 10;
                        choose4.anchoredPosition = new Vector2(510, -20);
                        break;
                    case 21:
                        a4 = 11;
                        choose4.anchoredPosition = new Vector2(510, -140);
                        break;
                }
            }
            if (Input.GetKeyDown(KeyCode.Escape) && aa == 8)
            {
                if (a4 == 3)
                {
                    choose4.sizeDelta = new Vector2(280, 120);
                }
                choose4.anchoredPosition = new Vector2(180, 130);
                a4 = 0;
                aa = 3;
                Shop2.SetActive(false);
                yield break;
            }
            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (aa == 8)
                {
                    switch (a4)
                    {
                        case 0:
                            if (BackBag.coin >= item1)
                            {
                                BackBag.bagcoin(-item1);
                                BackBag.bagcookie(1);
                            }
                            break;
                        case 1:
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
                            a4 = 0;
                            aa = 3;
                            choose4.anchoredPosition = new Vector2(180, 130);
                            choose4.sizeDelta = new Vector2(280, 120);
                            Shop2.SetActive(false);
                            yield break;
                    }

                }
            }
            if (aa == 7)
            {
                aa = 8;
            }
        }

    }

    IEnumerator saveMenu()
    {
        Save.SetActive(true);
        while (aa > 0 && aa<7)
        {
            time0 = PlayerPrefs.GetFloat("timea0", 0);
            time1 = PlayerPrefs.GetFloat("timea1", 0);
            time2 = PlayerPrefs.GetFloat("timea2", 0);
            yield return save0.text = string.Format("{0:00}:{1:00}", Mathf.Floor(gameController.totalTime / 3600), Mathf.Floor(gameController.totalTime % 3600 / 60))
                + string.Format(":{0:00}\n{1}", Mathf.Floor(gameController.totalTime % 60), shopName);
            save1.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time0 / 3600), Mathf.Floor(time0 % 3600 / 60), Mathf.Floor(time0 % 60),
               PlayerPrefs.GetString("shopa0", " "));
            
             save2.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time1 / 3600), Mathf.Floor(time1 % 3600 / 60), Mathf.Floor(time1 % 60),
               PlayerPrefs.GetString("shopa1", " "));
            
             save3.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time2 / 3600), Mathf.Floor(time2 % 3600 / 60), Mathf.Floor(time2 % 60),
               PlayerPrefs.GetString("shopa2", " "));

            if (Input.GetKeyDown(KeyCode.DownArrow) && a2 < 2 && aa == 2)
            {
                a2++;
                choose2.anchoredPosition += new Vector2(0, -150);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow) && a2 > 0 && a2 < 3 && aa == 2)
            {
                a2--;
                choose2.anchoredPosition += new Vector2(0, 150);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow) && a2 < 3 && aa == 2)
            {
                choose2.anchoredPosition += new Vector2(500, 150 * a2 - 250);
                choose2.sizeDelta += new Vector2(-200, -70);
                a2 = 3;
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && a2 == 3 && aa == 2)
            {
                a2 = 0;
                choose2.sizeDelta += new Vector2(200, 70);
                choose2.anchoredPosition += new Vector2(-500, 250);
            }
            if (Input.GetKeyDown(KeyCode.Escape) && aa == 2)
            {
                if (a2 == 3)
                {
                    choose2.sizeDelta += new Vector2(200, 70);
                }
                choose2.anchoredPosition = new Vector2(250, 150);
                a2 = 0;
                aa = 3;
                Save.SetActive(false);
                yield break;
            }
            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (aa == 2)
                {
                    switch (a2)
                    {
                        case 0:
                            if (PlayerPrefs.GetString("shopa0", "") != "")
                            {
                                aa = 4;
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
                                aa = 4;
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
                                aa = 4;
                                StartCoroutine(check("a2"));
                            }
                            else
                            {
                                PlayerPrefs.SetString("shopa2", shopName);
                                gameController.Saving("a2");
                            }
                            break;
                        case 3:
                            a2 = 0;
                            aa = 3;
                            choose2.anchoredPosition = new Vector2(250, 150);
                            choose2.sizeDelta += new Vector2(200, 70);
                            Save.SetActive(false);
                            yield break;
                    }

                }

            }

            if (aa == 1 || aa == 6)
            {
                aa = 2;
            }
        }

    }


    IEnumerator check(string X)
    {
        Check.SetActive(true);
        while (aa == 5 || aa == 4)
        {
            yield return null;
            if (Input.GetKeyDown(KeyCode.RightArrow) && a3 > 0 && aa == 5)
            {
                a3 = 0;
                choose3.anchoredPosition += new Vector2(200, 0);
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && a3 < 1 && aa == 5)
            {
                a3 = 1;
                choose3.anchoredPosition += new Vector2(-200, 0);
            }
            if (Input.GetKeyDown(KeyCode.Escape) && aa == 5)
            {
                choose3.anchoredPosition = new Vector2(100, 15);
                a3 = 0;
                aa = 6;
                Check.SetActive(false);
                yield break;
            }
            if (Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return))
            {
                if (aa == 5)
                {
                    if (a3 == 1)
                    {
                        PlayerPrefs.SetString("shop" + X, shopName);
                        PlayerPrefs.SetInt("nowpage" + X,
                               PlayerPrefs.GetString("choose") == "" ? 0 : PlayerPrefs.GetInt("nowpage" + PlayerPrefs.GetString("choose")));
                        gameController.Saving(X);
                    }
                    a3 = 0;
                    aa = 6;
                    choose3.anchoredPosition = new Vector2(100, 15);
                    Check.SetActive(false);
                    yield break;
                }
            }
            if (aa == 4)
            {
                aa = 5;
            }
        }
    }
}
