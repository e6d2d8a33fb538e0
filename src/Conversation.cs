/*
 * The story, as talk lines between act entries. An act (Who "act") hands the game over to play or
 * to an event; GameController1, Boss_Move, Down and EventCollider jump by Act(name) and Act(name) + 1.
 */
using System.Collections.Generic;

public class Conversation
{
    public string Who;
    public string Say;

    public static readonly List<Conversation> Talk = new List<Conversation>
    {
        new Conversation("crystal", "勇者，快醒醒！我是神派來幫助你的小精靈。"),
        new Conversation("red", "這裡是哪裡？要回到原本的世界，只能去找魔王嗎……"),
        new Conversation("act", "start"),
        new Conversation("crystal", "天上竟然有路！那個寶箱裡好像有把很強的劍。"),
        new Conversation("act", "sword"),
        new Conversation("red", "哇啊——地面塌下去了！"),
        new Conversation("act", "boss"),
        new Conversation("BOSS", "又是你，勇者。"),
        new Conversation("red", "之前的大塊頭！這次一定要打倒你！"),
        new Conversation("act", "battle"),
        new Conversation("BOSS", "沒用的……你早已無家可歸了……"),
        new Conversation("act", "dieBoss"),
        new Conversation("crystal", "它掉了一個水晶……日誌裡出現了奇怪的紀錄。"),
        new Conversation("act", "continue"),
        new Conversation("crystal", "勇者！你……活過來了？"),
        new Conversation("act", "die1"),
        new Conversation("red", "又死了一次……這種感覺好熟悉。"),
        new Conversation("act", "die2"),
        new Conversation("red", "不只一次……我到底死過幾次了？"),
        new Conversation("act", "die3"),
        new Conversation("crystal", "偵測到異常檔案……顯示檔案……"),
        new Conversation("act", "107")
    };

    public Conversation(string who, string say)
    {
        Who = who;
        Say = say;
    }

    public static int Act(string say)
    {
        return Talk.FindIndex(t => t.Who == "act" && t.Say == say);
    }
}
