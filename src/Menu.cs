/*
 * Title-screen controller. Awake builds the option list from the save slots stored in PlayerPrefs
 * ("shopa0" to "shopa2") and loads volumes from "audio". Update moves a cursor image 56 units per
 * row and runs the chosen option. The load and settings screens are coroutines coordinated through
 * menuState: 0 is the main list, 1 and 2 the load screen, 3 leaving it, 4 and 5 settings, and 6
 * leaving them. Each coroutine's first frame uses 1 or 4 and then switches to 2 or 5, so the Enter
 * that opened it is ignored inside it. Update resets 3 and 6 to 0, so the closing key does not
 * reach the main list either.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using TMPro;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// The order must match the lines of text, because choose indexes both.
    /// </summary>
    MainMenu[] mainMenu;
    int choose;
    RectTransform choose1;
    RectTransform choose2;
    GameObject Save;
    GameObject System;
    TMP_Text save0;
    TMP_Text save1;
    TMP_Text save2;
    TMP_Text save3;
    TMP_Text system0;
    TMP_Text system1;
    TMP_Text system2;
    /// <summary>
    /// Master, background and effect volumes, each 0 to 100 in steps of 10.
    /// </summary>
    int[] volume = new int[3];
    float time0;
    float time1;
    float time2;
    int menuState;
    int systemIndex;
    int saveIndex;
    string volumeText = "總  音  量：";
    string bgmText = "背景音量：  ";
    string seText = "音效音量：  ";
    [SerializeField] TMPro.TMP_Text text;
    [SerializeField] UnityEngine.UI.Image image;
    [SerializeField] AudioMixer mixer;
    KeyCode EnterKey;
    void Awake()
    {
        Save = GameObject.Find("Save");
        System = GameObject.Find("System");
        save0 = GameObject.Find("save0").GetComponent<TMP_Text>();
        save1 = GameObject.Find("save1").GetComponent<TMP_Text>();
        save2 = GameObject.Find("save2").GetComponent<TMP_Text>();
        save3 = GameObject.Find("save3").GetComponent<TMP_Text>();
        system0 = GameObject.Find("system0").GetComponent<TMP_Text>();
        system1 = GameObject.Find("system1").GetComponent<TMP_Text>();
        system2 = GameObject.Find("system2").GetComponent<TMP_Text>();
        choose1 = GameObject.Find("choose1").GetComponent<RectTransform>();
        choose2 = GameObject.Find("choose2").GetComponent<RectTransform>();

        Save.SetActive(false);
        System.SetActive(false);


        // An empty combined string means no slot is saved, giving the three-option menu. Under 10
        // characters leaves out the load option. Each cursor offset is (rows-1)×56, so the cursor
        // starts on the top row: 3 rows give 112, 5 give 224 and 6 give 280.
        string str = PlayerPrefs.GetString("shopa0", "") +
                     PlayerPrefs.GetString("shopa1", "") +
                     PlayerPrefs.GetString("shopa2", "");

        if (str != "")
        {
            if (str.Length < 10)
            {
                text.text = "繼續遊戲\n新遊戲\n冒險日誌\n系統設定\n離開遊戲";
                mainMenu = new MainMenu[] { MainMenu.繼續遊戲, MainMenu.新遊戲, MainMenu.冒險日誌, MainMenu.系統設定, MainMenu.離開遊戲 };
                image.transform.position += new Vector3(0, 224, 0);
            }
            else
            {
                text.text = "繼續遊戲\n載入遊戲\n新遊戲\n冒險日誌\n系統設定\n離開遊戲";
                mainMenu = new MainMenu[] { MainMenu.繼續遊戲, MainMenu.載入遊戲, MainMenu.新遊戲, MainMenu.冒險日誌, MainMenu.系統設定, MainMenu.離開遊戲 };
                image.transform.position += new Vector3(0, 280, 0);
            }

        }
        else
        {
            mainMenu = new MainMenu[] { MainMenu.新遊戲, MainMenu.系統設定, MainMenu.離開遊戲 };
            text.text = "新遊戲\n系統設定\n離開遊戲";
            image.transform.position += new Vector3(0, 112, 0);
        }


        // Stored as "master-bgm-se".
        string[] temp = PlayerPrefs.GetString("audio", "100-60-60").Split('-');
        for (int i = 0; i < temp.Length; i++)
        {
            volume[i] = int.Parse(temp[i]);
        }


        GetComponentInChildren<Transitions>().Transition(0);

        EnterKey = KeyController.EnterKey;
    }
    void Start()
    {
        // Maps 0 to 100 onto mixer values: master goes from -70 to 0, and bgm and se from -60 to
        // +10. For example, 60 gives 60*0.7-60 = -18.
        mixer.SetFloat("main", volume[0] * 0.7f - 70);
        mixer.SetFloat("bgm", volume[1] * 0.7f - 60);
        mixer.SetFloat("se", volume[2] * 0.7f - 60);
    }

    void Update()
    {
        // choose stays within 0 to Length-1, and the cursor moves 56 units per row.
        if (Input.GetKeyDown(KeyCode.DownArrow) && choose < mainMenu.Length - 1 && menuState == 0)
        {
            choose++;
            image.transform.position += new Vector3(0, -56, 0);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && choose > 0 && menuState == 0)
        {
            choose--;
            image.transform.position += new Vector3(0, +56, 0);
        }

        if ((Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return)) && menuState == 0)
        {
            switch (mainMenu[choose])
            {
                case MainMenu.繼續遊戲:
                    Stage();
                    break;
                case MainMenu.載入遊戲:
                    menuState = 1;
                    Save.SetActive(true);
                    StartCoroutine(saveMenu());
                    break;
                case MainMenu.新遊戲:
                    PlayerPrefs.SetString("choose", "");
                    SceneManager.LoadScene("Begin");
                    break;
                case MainMenu.冒險日誌:
                    // The diary opens only once a slot has been chosen.
                    if (PlayerPrefs.GetString("choose", "") != "")
                    {
                        SceneManager.LoadScene("Diary");
                    }
                    break;
                case MainMenu.系統設定:
                    menuState = 4;
                    System.SetActive(true);
                    StartCoroutine(systemMenu());
                    break;
                case MainMenu.離開遊戲:
                    Application.Quit();
                    break;
            }
        }

        if (menuState == 3 || menuState == 6)
        {
            menuState = 0;
        }
    }
    void Stage()
    {
        // Reads the chosen slot's entry, for example "shopa0". Only an exact match goes to Stage1;
        // anything else, including a missing key, goes to Stage2.
        if (PlayerPrefs.GetString("shop" + PlayerPrefs.GetString("choose"))== "第1間流浪商店")
        {
            SceneManager.LoadScene("Stage1");
        }
        else
        {
            SceneManager.LoadScene("Stage2");
        }
    }

    IEnumerator systemMenu()
    {
        while (menuState == 4 || menuState == 5)
        {

            // The padding shrinks as the number gets more digits: none for 100, four spaces for 0
            // and two otherwise.
            if (volume[0] == 100)
            {
                volumeText = "總  音  量：";
            }
            else if (volume[0] == 0)
            {
                volumeText = "總  音  量：    ";
            }
            else
            {
                volumeText = "總  音  量：  ";
            }

            if (volume[1] == 100)
            {
                bgmText = "背景音量：";
            }
            else if (volume[1] == 0)
            {
                bgmText = "背景音量：    ";
            }
            else
            {
                bgmText = "背景音量：  ";
            }

            if (volume[2] == 100)
            {
                seText = "音效音量：";
            }
            else if (volume[2] == 0)
            {
                seText = "音效音量：    ";
            }
            else
            {
                seText = "音效音量：  ";
            }


            system0.text = volumeText + string.Format("{0}", volume[0]);
            system1.text = bgmText + string.Format("{0}", volume[1]);
            system2.text = seText + string.Format("{0}", volume[2]);

            // Rows 0 to 2 are volumes and row 3 is the back entry. Moving onto row 3 shifts the
            // highlight by (-60,-90) and narrows it by 120; moving off reverses this.
            if (Input.GetKeyDown(KeyCode.DownArrow) && systemIndex < 3 & menuState == 5)
            {
                systemIndex++;
                if (systemIndex == 3)
                {
                    choose1.anchoredPosition += new Vector2(-60, -90);
                    choose1.sizeDelta += new Vector2(-120, 0);
                }
                else
                {
                    choose1.anchoredPosition += new Vector2(0, -80);
                }
            }

            if (Input.GetKeyDown(KeyCode.UpArrow) && systemIndex > 0 & menuState == 5)
            {
                systemIndex--;
                if (systemIndex == 2)
                {
                    choose1.anchoredPosition += new Vector2(60, 90);
                    choose1.sizeDelta += new Vector2(120, 0);
                }
                else
                {
                    choose1.anchoredPosition += new Vector2(0, 80);
                }

            }

            // Escape works from any row. It restores the highlight's width and row-0 position,
            // saves the volumes and closes the panel.
            if (Input.GetKeyDown(KeyCode.Escape) && menuState == 5)
            {
                if (systemIndex == 3)
                {
                    choose1.sizeDelta += new Vector2(120, 0);
                }
                choose1.anchoredPosition = new Vector2(195, 120);
                systemIndex = 0;
                menuState = 6;
                PlayerPrefs.SetString("audio", string.Format("{0}-{1}-{2}", volume[0], volume[1], volume[2]));
                System.SetActive(false);
                yield break;
            }

            if ((Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return)) && menuState == 5)
            {
                if (systemIndex == 3)
                {
                    systemIndex = 0;
                    menuState = 6;
                    choose1.anchoredPosition = new Vector2(195, 120);
                    choose1.sizeDelta += new Vector2(120, 0);
                    PlayerPrefs.SetString("audio", string.Format("{0}-{1}-{2}", volume[0], volume[1], volume[2]));
                    System.SetActive(false);
                    yield break;
                }
            }

            // Adds 10 only below 100, so values kept in multiples of 10 stay within 0 to 100.
            if (Input.GetKeyDown(KeyCode.RightArrow) && systemIndex < 3 & menuState == 5)
            {
                switch (systemIndex)
                {
                    case 0:
                        if (volume[0] < 100)
                        {
                            volume[0] += 10;
                        }
                        mixer.SetFloat("main", volume[0] * 0.7f - 70);
                        break;
                    case 1:
                        if (volume[1] < 100)
                        {
                            volume[1] += 10;
                        }
                        mixer.SetFloat("bgm", volume[1] * 0.7f - 60);
                        break;
                    case 2:
                        if (volume[2] < 100)
                        {
                            volume[2] += 10;
                        }
                        mixer.SetFloat("se", volume[2] * 0.7f - 60);
                        break;
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow) && systemIndex < 3 & menuState == 5)
            {
                switch (systemIndex)
                {
                    case 0:
                        if (volume[0] > 0)
                        {
                            volume[0] -= 10;
                        }
                        mixer.SetFloat("main", volume[0] * 0.7f - 70);
                        break;
                    case 1:
                        if (volume[1] > 0)
                        {
                            volume[1] -= 10;
                        }
                        mixer.SetFloat("bgm", volume[1] * 0.7f - 60);
                        break;
                    case 2:
                        if (volume[2] > 0)
                        {
                            volume[2] -= 10;
                        }
                        mixer.SetFloat("se", volume[2] * 0.7f - 60);
                        break;
                }
            }

            // Wait one frame, then mark the screen as past its opening frame.
            yield return null;
            menuState = 5;
        }
    }

    IEnumerator saveMenu()
    {
        // Play times are stored in seconds and shown as hh:mm:ss. For example, 3725 shows
        // 01:02:05.
        time0 = PlayerPrefs.GetFloat("timea0", 0);
        time1 = PlayerPrefs.GetFloat("timea1", 0);
        time2 = PlayerPrefs.GetFloat("timea2", 0);
        save1.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time0 / 3600), Mathf.Floor((time0 % 3600) / 60), Mathf.Floor(time0 % 60), PlayerPrefs.GetString("shopa0", " "));
        save2.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time1 / 3600), Mathf.Floor((time1 % 3600) / 60), Mathf.Floor(time1 % 60), PlayerPrefs.GetString("shopa1", " "));
        save3.text = string.Format("{0:00}:{1:00}:{2:00}\n{3}", Mathf.Floor(time2 / 3600), Mathf.Floor((time2 % 3600) / 60), Mathf.Floor(time2 % 60), PlayerPrefs.GetString("shopa2", " "));
        // Starts the cursor on the last chosen slot. With no choice stored, saveIndex and the
        // cursor keep their previous values.
        switch (PlayerPrefs.GetString("choose", ""))
        {
            case "a0":
                saveIndex = 0;
                choose2.anchoredPosition = new Vector2(250, 150);
                save0.text = save1.text;
                break;
            case "a1":
                saveIndex = 1;
                choose2.anchoredPosition = new Vector2(250, 0);
                save0.text = save2.text;
                break;
            case "a2":
                saveIndex = 2;
                choose2.anchoredPosition = new Vector2(250, -150);
                save0.text = save3.text;
                break;
        }
        // save0 previews whichever slot is highlighted.
        while (menuState == 2 || menuState == 1)
        {
            switch (saveIndex)
            {
                case 0:
                    save0.text = save1.text;
                    break;
                case 1:
                    save0.text = save2.text;
                    break;
                case 2:
                    save0.text = save3.text;
                    break;
            }
            if (Input.GetKeyDown(KeyCode.DownArrow) && saveIndex < 2 & menuState == 2)
            {
                saveIndex++;
                choose2.anchoredPosition += new Vector2(0, -150);
            }
            if (Input.GetKeyDown(KeyCode.UpArrow) && saveIndex > 0 && saveIndex < 3 & menuState == 2)
            {
                saveIndex--;
                choose2.anchoredPosition += new Vector2(0, +150);
            }

            // Jumps to the back entry. From row k the cursor is at y=150-150k, and adding 150k-250
            // always lands it at (750,-100).
            if (Input.GetKeyDown(KeyCode.RightArrow) && saveIndex < 3 & menuState == 2)
            {
                choose2.anchoredPosition += new Vector2(500, saveIndex * 150 - 250);
                choose2.sizeDelta += new Vector2(-200, -70);
                saveIndex = 3;
            }

            // Returns to row 0: x 750-500=250 and y -100+250=150.
            if (Input.GetKeyDown(KeyCode.LeftArrow) && saveIndex == 3 & menuState == 2)
            {
                saveIndex = 0;
                choose2.sizeDelta += new Vector2(200, 70);
                choose2.anchoredPosition += new Vector2(-500, 250);
            }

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

            if ((Input.GetKeyDown(EnterKey) || Input.GetKeyDown(KeyCode.Return)) && menuState == 2)
            {
                switch (saveIndex)
                {
                    case 0:
                        // A slot loads only if its key exists, since " " is the fallback for a
                        // missing one.
                        if (PlayerPrefs.GetString("shopa0", " ") != " ")
                        {
                            PlayerPrefs.SetString("choose", "a0"); Stage();
                        }
                        break;
                    case 1:
                        if (PlayerPrefs.GetString("shopa1", " ") != " ")
                        {
                            PlayerPrefs.SetString("choose", "a1"); Stage();
                        }
                        break;
                    case 2:
                        if (PlayerPrefs.GetString("shopa2", " ") != " ")
                        {
                            PlayerPrefs.SetString("choose", "a2"); Stage();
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

            yield return null;
            menuState = 2;
        }
    }
}
