/*
 * The Diary scene: shows the diary entries noted in the chosen slot's save, one to a page,
 * turned with Left/Right and kept in "nowpage" + slot; Escape returns to the title.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DiaryReader : MonoBehaviour
{
    [SerializeField] TMP_Text page;
    List<int> notes = new List<int>();
    string slot;
    int index;

    void Awake()
    {
        slot = PlayerPrefs.GetString("choose", "");
        SaveDate saveDate = JsonUtility.FromJson<SaveDate>(PlayerPrefs.GetString(slot));
        foreach (string n in saveDate.note.Split(','))
        {
            if (n != "")
            {
                notes.Add(int.Parse(n));
            }
        }
        index = PlayerPrefs.GetInt("nowpage" + slot, 0);
    }

    void Start()
    {
        GetComponentInChildren<Transitions>().Transition(0);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow) && index < notes.Count - 1)
        {
            index++;
            PlayerPrefs.SetInt("nowpage" + slot, index);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) && index > 0)
        {
            index--;
            PlayerPrefs.SetInt("nowpage" + slot, index);
        }
        page.text = notes.Count > 0 ? Diary.diary[notes[index]] : "";

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GetComponentInChildren<Transitions>().Transition("Menu");
        }
    }
}
