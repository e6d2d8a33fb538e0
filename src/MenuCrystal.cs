/*
 * Drifts a UI element in twelve fixed directions: Awake builds the table and starts a half-second
 * timer that picks a random wayIndex, steering inward past the screen bounds, while Update moves
 * along the current direction every frame.
 */
using neat;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuCrystal : MonoBehaviour
{
    //最後結果移動向量集合
    List<Vector2> Way = new List<Vector2>();
    [Header("飛行速度")]
    public float z = 1;
    RectTransform crystal;
    int wayIndex = 0;//決定當下要怎麼移動
    void Awake()
    {
        crystal = GetComponent<RectTransform>();
        Way.Add(new Vector2(17.32f, 10));
        Way.Add(new Vector2(20, 0));
        Way.Add(new Vector2(17.32f, -10));
        Way.Add(new Vector2(10, -17.32f));
        Way.Add(new Vector2(0, -20));
        Way.Add(new Vector2(-10, -17.32f));
        Way.Add(new Vector2(-17.32f, -10));
        Way.Add(new Vector2(-20, 0));
        Way.Add(new Vector2(-17.32f, 10));
        Way.Add(new Vector2(-10, 17.32f));
        Way.Add(new Vector2(0, 20));
        Way.Add(new Vector2(10, 17.32f));
        InvokeRepeating("move", 0, 0.5f);
    }
    void Update()
    {
        // Lerping toward pos + v*0.8 by z*deltaTime adds v*0.8*z*deltaTime, so z = 1 moves 16
        // units per second.
        crystal.anchoredPosition = Vector2.Lerp(crystal.anchoredPosition, crystal.anchoredPosition + Way[wayIndex] * 0.8f, z * Time.deltaTime);
    }
    /// <summary>
    /// 決定下一次移動的方式
    /// </summary>
    void move()
    {
        wayIndex = Random.Range(0, 12);
        int i = 0; //x方向 0不變 1右 -1左
        Vector2 mypos = crystal.anchoredPosition;
        //右區
        if (mypos.x > 398)
        {
            // Rightward indices 0–3 and 11 become 4–10, all with x ≤ 0.
            if (wayIndex < 4 || wayIndex == 11) { wayIndex = Random.Range(4, 11); }
            i = 1;
        }
        //左區
        if (mypos.x < -398)
        {
            // Leftward indices 5–9 become 10–16, wrapped next to 10, 11, 0–4.
            if (wayIndex > 4 && wayIndex < 10) { wayIndex = Random.Range(10, 17); }
            if (wayIndex > 11) { wayIndex -= 12; }
            i = -1;
        }
        //下區
        if (mypos.y < -109)
        {
            // Bottom choices keep y ≥ 0 within any side limit; left-and-bottom gives 10–13,
            // wrapped to 10, 11, 0, 1.
            if (i == -1 && wayIndex > 1) { wayIndex = Random.Range(10, 14); }
            if (i == 1 && wayIndex < 7) { wayIndex = Random.Range(7, 11); }
            if ((wayIndex > 1 && wayIndex < 7) && i == 0) { wayIndex = Random.Range(7, 13); }
            if (wayIndex > 11) { wayIndex -= 12; }
        }
        //上區
        if (mypos.y > 109)
        {
            if (i == -1 && (wayIndex > 4 || wayIndex == 0)) { wayIndex = Random.Range(1, 5); }
            if (i == 1 && wayIndex > 7) { wayIndex = Random.Range(4, 8); }
            if ((wayIndex == 0 || wayIndex > 7) && i == 0) { wayIndex = Random.Range(1, 8); }
            if (wayIndex > 11) { wayIndex -= 12; }
        }

        print(mypos.ToString() + string.Format(" {0}:{1} ", i, wayIndex) + (Way[wayIndex] * 0.8f).ToString());
    }
}
