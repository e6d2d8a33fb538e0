/*
 * Lists the main menu entries; their declared order fixes each underlying integer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



internal enum MainMenu  //主選單類型列舉
{
    繼續遊戲,  
    載入遊戲,
    新遊戲,
    冒險日誌,
    系統設定,
    離開遊戲
}
