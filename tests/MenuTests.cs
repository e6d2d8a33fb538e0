using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;
using static Play;

public class MenuTests
{
    static void Saves(params string[] slots)
    {
        foreach (string slot in slots)
        {
            PlayerPrefs.SetString("shop" + slot, "第1間流浪商店");
            PlayerPrefs.SetFloat("time" + slot, 3725);
        }
    }

    [Fact]
    public void EntriesFollowTheSavesAndTheCursorStaysOnThem()
    {
        Title();
        Assert.Equal("新遊戲\n系統設定\n離開遊戲", Text("MenuText"));
        Assert.Equal(112, Pos("cursor").y);
        Key(DownArrow); Key(DownArrow); Key(DownArrow);
        Assert.Equal(0, Pos("cursor").y);
        Key(UpArrow); Key(UpArrow); Key(UpArrow);
        Assert.Equal(112, Pos("cursor").y);

        Saves("a0");
        Title(true);
        Assert.Equal("繼續遊戲\n新遊戲\n冒險日誌\n系統設定\n離開遊戲", Text("MenuText"));
        Assert.Equal(224, Pos("cursor").y);
        Saves("a2");
        Title(true);
        Assert.StartsWith("繼續遊戲\n載入遊戲\n新遊戲", Text("MenuText"));
        Assert.Equal(280, Pos("cursor").y);
    }

    [Fact]
    public void NewGameClearsTheChosenSlotAndStartsTheStory()
    {
        Title();
        Saves("a0");
        PlayerPrefs.SetString("choose", "a0");
        GameController.clickNumber = 9;
        Title(true);
        Key(DownArrow);
        Key(Return);
        Assert.Equal("Begin", Scene);
        Assert.Equal("", PlayerPrefs.GetString("choose"));
        Assert.Equal(0, GameController.clickNumber);
        Assert.Empty(GameController.weapons);
    }

    [Fact]
    public void ContinueLoadsTheStageOfTheChosenSlotsShop()
    {
        Title();
        Saves("a0");
        PlayerPrefs.SetString("choose", "a0");
        Title(true);
        Key(Return);
        Assert.Equal("Stage1", Scene);
        PlayerPrefs.SetString("shopa0", "第2間流浪商店");
        Title(true);
        Key(Return);
        Assert.Equal("Stage2", Scene);
    }

    [Fact]
    public void LoadGameListsTheSlotsAndLoadsOnlyAFilledOne()
    {
        Title();
        Saves("a0", "a1");
        PlayerPrefs.SetString("shopa1", "第2間流浪商店");
        Title(true);
        Key(DownArrow);
        Key(Return);
        Key();
        Assert.True(Shown("Save"));
        Assert.Equal("01:02:05\n第1間流浪商店", Text("save1"));
        Assert.Equal("00:00:00\n ", Text("save3"));
        Key(DownArrow); Key(DownArrow);
        Key(Return);
        Key();
        Assert.Equal("Menu", Scene);
        Key(RightArrow);
        Key(Return);
        Key();
        Assert.False(Shown("Save"));
        Key(Return);
        Key();
        Key(DownArrow);
        Key(Return);
        Assert.Equal("Stage2", Scene);
        Assert.Equal("a1", PlayerPrefs.GetString("choose"));
    }

    [Fact]
    public void SystemSettingsStepVolumesByTensWithinTheRangeAndKeepThem()
    {
        Title();
        AudioMixer mixer = (AudioMixer)Field(Get<Menu>("Menu"), "mixer");
        Key(DownArrow);
        Key(Return);
        Key();
        Assert.Equal("總  音  量：100", Text("system0"));
        Assert.Equal("背景音量：  60", Text("system1"));
        Key(RightArrow);
        Key();
        Assert.Equal("總  音  量：100", Text("system0"));
        Key(DownArrow);
        for (int i = 0; i < 8; i++) Key(LeftArrow);
        Key();
        Assert.Equal("背景音量：    0", Text("system1"));
        Assert.Equal(-60, mixer.values["bgm"]);
        Key(DownArrow);
        Key(RightArrow);
        Key();
        Assert.Equal("音效音量：  70", Text("system2"));
        Key(Escape);
        Key();
        Assert.False(Shown("System"));
        Assert.Equal("100-0-70", PlayerPrefs.GetString("audio"));
        Title(true);
        Key();
        Assert.Equal(70 * 0.7f - 60, ((AudioMixer)Field(Get<Menu>("Menu"), "mixer")).values["se"]);
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        Title();
        Key(DownArrow); Key(DownArrow);
        Key(Return);
        Assert.True(Application.quit);
    }

    [Fact]
    public void DiaryOpensOnlyWithAChosenSlotAndTurnsItsPages()
    {
        Title();
        Saves("a0");
        Title(true);
        Key(DownArrow); Key(DownArrow);
        Key(Return);
        Key();
        Assert.Equal("Menu", Scene);

        NewGame();
        Get<GameController>("Gamecontroller").Saving("a0");
        Saves("a0");
        Title(true);
        Key(DownArrow); Key(DownArrow);
        Key(Return);
        Key();
        Assert.Equal("Diary", Scene);
        Assert.Equal(Diary.diary[0], Text("page"));
        Key(LeftArrow);
        Key(RightArrow); Key(RightArrow); Key(RightArrow);
        Key();
        Assert.Equal(Diary.diary[2], Text("page"));
        Key(LeftArrow);
        Key(Escape);
        Wait(1.1f);
        Assert.Equal("Menu", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("nowpagea0"));
        Engine.Load("Diary");
        Key();
        Assert.Equal(Diary.diary[1], Text("page"));
    }

    [Fact]
    public void MenuSoundsPlayOnTheTitleAndInTheStageOnlyWithAMenuOpen()
    {
        Title();
        Key(DownArrow);
        Key(Return);
        Assert.Equal(new[] { "移動音效", "確定音效" }, Get<AudioSource>("MenuAudio").played);
        NewGame();
        AudioSource audio = Get<AudioSource>("Gamecontroller");
        Key(UpArrow);
        Assert.Empty(audio.played);
        Key(Space);
        Key(DownArrow);
        Assert.Equal(new[] { "移動音效" }, audio.played);
    }

    [Fact]
    public void DecorationsTurnDriftAndFade()
    {
        Title();
        Assert.Contains("AA", Get<Animator>("Transitions").triggers);
        Wait(1.2f);
        Assert.True(Obj("MenuBackground").transform.eulerAngles.y > 0.05f);

        RectTransform crystal = Get<RectTransform>("MenuCrystal");
        MenuCrystal drift = Get<MenuCrystal>("MenuCrystal");
        var way = (System.Collections.Generic.List<Vector2>)Field(drift, "Way");
        foreach (Vector2 corner in new[] { new Vector2(-600, 300), new Vector2(600, 300), new Vector2(-600, -300), new Vector2(600, -300) })
            for (int i = 0; i < 30; i++)
            {
                crystal.anchoredPosition = corner;
                Wait(0.5f);
                Vector2 v = way[(int)Field(drift, "wayIndex")];
                Assert.True(v.x * corner.x <= 0 && v.y * corner.y <= 0.01f, corner + " " + v);
            }
    }

    [Fact]
    public void TheSystemPanelReturnsToTheTitleAndANewGameKeepsNoStateOfThePlay()
    {
        NewGame();
        Place(26, 22);
        Hold(LeftArrow, 0.1f);
        Key(Escape);
        Key();
        Assert.True(Shown("System"));
        Key(Return);
        Wait(1.1f);
        Assert.Equal("Menu", Scene);

        Key(Return);
        Key();
        Hold(RightArrow, 0.5f);
        Key(F);
        Assert.Equal(0, Pos("red0").x);
        Assert.DoesNotContain("Attack", Get<Animator>("red0").triggers);
        Key(G);
        Key(G);
        Key();
        Key(G);
        Key();
        Assert.False(Shown("Store"));
        Bag.CrystalLevel[0] = 5;
        Key(W);
        Assert.Equal(15, Pos("red0").x, 1);
    }
}
