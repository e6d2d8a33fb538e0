/*
 * Declares shared enums for enemy states, story steps, animator triggers, skill keys and skill
 * owners, plus a no-argument delegate type.
 */
using UnityEngine;




public enum Status   //敵人狀態
{
    idle,
    walk,
    attack2,
    die,
    attack1,
    spit
}

public enum Step     //劇情階段
{
    Begin,
    Run,
    Jump,
    Attack

}




public delegate void Callback() ;         //自訂義delegate

internal enum Trigger  //主角animaotr參數類型列舉
{
    Idle,
    Run,
    Hurt,
    Attack,
    Jump,
    Fall,
    
}

namespace GalriTor    //使用命名空間避免程式類別名稱劃衝
{
    /// <summary>
    /// Only this enum needs the GalriTor namespace imported.
    /// </summary>
    internal enum SkillKey   //放技能按鈕 類型列舉
    {
        Q,
        W,
        E
    }
}








public enum WhoseSkill
{
    Crystal1,
    Crystal2,
    Crystal3,
    Crystal4,
    Crystal5,
}
