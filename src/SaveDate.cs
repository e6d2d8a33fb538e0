/*
 * Holds the values a saved game keeps, as plain public fields on an Item subclass with no logic of
 * its own.
 */
using UnityEngine;

[System.Serializable]
public class SaveDate : Item
{
    //紀錄玩家座標
    public Vector2 position;
    //紀錄玩家剩下的能量點擊數
    public int clickNumber;
    //紀錄玩家筆記
    public string note;
    //紀錄玩家死亡次數
    public int death;
    //紀錄玩家能量死掉次數
    public int dead;
    //紀錄玩家的能量
    public int power;
    //紀錄怪物狀態
    public int monsterNumber;
    //紀錄待觀看物件
    public int showObject;
}
