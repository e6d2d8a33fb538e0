using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BagShopTests
{
    static string[] Weapons => GameController.weapons.Select(w => w.name).ToArray();

    static void OpenShop()
    {
        Place(26, 22);
        Key(Return);
        Key();
        Key(Return);
        Key();
        Key();
    }

    [Fact]
    public void BagShowsTheHoldingsFeedsTheCrystalAndEquips()
    {
        NewGame();
        Place(7, 22);
        Hold(RightArrow, 1.2f);
        Assert.Equal(new[] { "劍", "斷鋼神劍" }, Weapons);
        Bag.bagcookie(2);
        Key(Space);
        Key();
        Assert.True(Shown("BagMenu"));
        Key(Q);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "FireBall(Clone)");
        Assert.Equal("精靈餅乾  X  2\n小精靈恢復力量", Text("cookie0"));
        Assert.Equal("     劍      裝備中\n攻擊力+2", Text("backbag0"));
        Assert.Equal("斷鋼神劍\n攻擊力+8", Text("backbag1"));
        Assert.Equal("lv.0", Text("lv"));
        Assert.Equal("Q 向前發射火球\n    會傷害怪物", Text("Q"));
        Key(Return);
        Key();
        Assert.Equal(1, Bag.cookie);
        Assert.Equal("lv.1", Text("lv"));
        Assert.Equal("W 大概需要  4片\n    餅乾恢復力量", Text("W"));
        Assert.Equal("E  大概需要  9片\n    餅乾恢復力量", Text("E"));
        Key(DownArrow);
        Key(Return);
        Key();
        Assert.Equal(new[] { "斷鋼神劍", "劍" }, Weapons);
        Assert.Equal("斷鋼神劍  裝備中\n攻擊力+8", Text("backbag0"));
        Assert.EndsWith("劍        $  6\n攻擊力+2", Text("bag1"));
        Key(DownArrow);
        Key(Return);
        Key(Space);
        Key();
        Assert.Equal(new[] { "斷鋼神劍", "劍" }, Weapons);
        Assert.False(Shown("BagMenu"));
    }

    [Fact]
    public void BagLabelsGuardTheCoinsAndFollowTheLevel()
    {
        NewGame();
        Bag.bagcoin(-5);
        Assert.Equal("背    包                        金幣  000", Text("BagCoin"));
        Bag.bagcoin(1234);
        Assert.Equal("1234", Text("CoinUIText"));
        Bag.bagcookie(-1);
        Assert.Equal(0, Bag.CrystalLevel[0]);
        Assert.Equal("", Text("cookie1"));
        Bag.CrystalLevel[0] = 10;
        Bag.bagChange();
        Assert.Equal("W 瞬間向前移動\n    會穿透怪物", Text("W"));
        Assert.Equal("E  無敵 5秒\n    不會受到傷害", Text("E"));
        GameController.weapons.AddRange(new[] { Weapon.weapons[0], Weapon.weapons[1], Weapon.weapons[2] });
        Key(Space);
        Key(Space);
        GameController.weapons.RemoveRange(1, 2);
        Key(Space);
        Key();
        Assert.Equal("", Text("backbag1") + Text("backbag2"));
    }

    [Fact]
    public void ShopSellsCookiesAndWeaponsBuysBackAndCloses()
    {
        NewGame();
        Bag.bagcoin(60);
        Bag.CrystalLevel[0] = 5;
        OpenShop();
        Assert.True(Shown("shop2") && Shown("item2") && Shown("item3"));
        Key(W);
        Assert.Equal(26, Pos("red0").x, 1);
        Key(Return);
        Assert.Equal((55, 1), (Bag.coin, Bag.cookie));
        Key(DownArrow);
        Key(Return);
        Key(DownArrow);
        Key(Return);
        Assert.Equal(new[] { "堅固的劍", "鋒利的劍" }, Weapons);
        Assert.Equal(10, Bag.coin);
        Key(Return);
        Assert.Equal(2, GameController.weapons.Count);
        Key(RightArrow);
        Key(Return);
        Assert.Equal(2, GameController.weapons.Count);
        Key(UpArrow);
        Key(Return);
        Assert.Equal(new[] { "堅固的劍" }, Weapons);
        Assert.Equal(28, Bag.coin);
        GameController.weapons.AddRange(Weapon.weapons.Take(4));
        Bag.bagcoin(100);
        Key(LeftArrow);
        Key(Return);
        Assert.Equal(5, GameController.weapons.Count);
        Key(Escape);
        Key();
        Assert.False(Shown("shop2"));
        Key(Escape);
        Key();
        Assert.False(GameController.shoping);
        Assert.False(Shown("Store"));
    }

    [Fact]
    public void SavingFillsASlotOverwritesAfterTheCheckAndLoadsBack()
    {
        NewGame();
        Place(7, 22);
        Hold(RightArrow, 1);
        Bag.bagcoin(7);
        Bag.bagcookie(3);
        OpenShop();
        Key(Escape);
        Key();
        Key(DownArrow);
        Key(Return);
        Key();
        Key();
        Assert.True(Shown("Save"));
        Assert.EndsWith("\n第1間流浪商店", Text("save0"));
        Key(Return);
        Assert.Equal("第1間流浪商店", PlayerPrefs.GetString("shopa0"));
        Assert.Equal("a0", PlayerPrefs.GetString("choose"));
        float time = PlayerPrefs.GetFloat("timea0");
        Assert.True(time > 1);

        Key(DownArrow);
        Key(Return);
        Assert.Equal("a1", PlayerPrefs.GetString("choose"));
        PlayerPrefs.SetInt("nowpagea1", 3);
        Bag.bagcoin(1);
        Key(UpArrow);
        Key(Return);
        Key();
        Key();
        Assert.True(Shown("Check"));
        Key(Return);
        Key();
        Assert.False(Shown("Check"));
        Assert.Equal(time, PlayerPrefs.GetFloat("timea0"));
        Key(Return);
        Key();
        Key();
        Key(LeftArrow);
        Key(Return);
        Key();
        Assert.Equal(3, PlayerPrefs.GetInt("nowpagea0"));
        Assert.Equal("a0", PlayerPrefs.GetString("choose"));
        Assert.StartsWith("00:00:0", Text("save1"));
        Assert.EndsWith("\n第1間流浪商店", Text("save2"));

        Title(true);
        Key(Return);
        Assert.Equal("Stage1", Scene);
        Key();
        Assert.Equal((8, 3), (Bag.coin, Bag.cookie));
        Assert.Equal(new[] { "劍", "斷鋼神劍" }, Weapons);
        Assert.InRange(Pos("red0").x, 25.5f, 26.5f);
        Assert.Equal("start", Act);
        Assert.True(Get<GameController>("Gamecontroller").totalTime > time);
    }
}
