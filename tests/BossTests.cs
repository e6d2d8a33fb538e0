using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class BossTests
{
    static Boss_Move Boss => Get<Boss_Move>("Boss");

    /// <summary>From the boss act: the arena gate, the boss talk, then the fight.</summary>
    static void Battle()
    {
        NewGame();
        GameController.clickNumber = Conversation.Act("boss");
        Place(298, 2);
        Hold(RightArrow, 0.3f);
        Key(G);
        Key(G);
        Key();
        Assert.Equal("battle", Act);
    }

    [Fact]
    public void TheBossWalksUpAttacksByHpAndFallsIntoTheStory()
    {
        Battle();
        Key();
        Assert.Equal(Status.walk, Boss.status);
        Assert.True(Get<Animator>("Boss").GetBool("Boss_Walk"));
        Assert.True(Shown("BossHP"));
        Assert.Equal("魔王血條24", Get<Image>("BossHP").sprite.name);
        Assert.True(Until(() => Boss.status == Status.attack2, 5));
        Assert.InRange(Boss.transform.position.x - Pos("red0").x, 0, 9.8f);
        Assert.True(Until(() => GameController.HP == 80, 1.5f));
        Assert.Equal(new[] { "揮擊" }, Get<AudioSource>("Boss").played);

        GameController.HP = 100000;
        GameController.weapons.Add(Weapon.weapons[2]);
        Hold(RightArrow, 1.5f);
        Key(F);
        Assert.Equal(352, Boss.hp);
        Boss.hp = 200;
        Assert.True(Until(() => Boss.status == Status.attack1, 2.5f));
        Assert.Equal("魔王血條14", Get<Image>("BossHP").sprite.name);
        Assert.True(Until(() => Boss.status == Status.attack2, 1.6f));
        Boss.hp = 90;
        Assert.True(Until(() => Boss.status == Status.spit, 2.3f));
        Assert.True(Boss.lowHp);
        int hp = GameController.HP;
        Place(Boss.transform.position.x - 8, 2);
        Wait(1.2f);
        Key(Q);
        Wait(1.08f);
        Assert.Equal(30, Obj("Attack3").transform.eulerAngles.z, 0);
        Assert.Equal(hp - 10, GameController.HP);

        Boss.hp = 0;
        Key();
        Assert.Equal(Status.die, Boss.status);
        Wait(0.5f);
        Assert.Equal(Conversation.Act("battle") + 1, GameController.clickNumber);
        Key();
        Assert.False(Shown("BossHP"));
        Assert.Equal("0,1,2,5,6,7", Get<GameController>("Gamecontroller").saveDate.note);
        Key(G);
        Key();
        Assert.Equal("dieBoss", Act);
        Assert.True(Get<Animator>("Boss").GetBool("Boss_Die"));
        Assert.False(Shown("BossWall"));
        Wait(1.3f);
        Assert.Equal("talk", Act);
        Key(G);
        Key();
        Assert.Equal("continue", Act);
        Battle();
    }

    [Fact]
    public void ASaveAtContinueLoadsTheBossDead()
    {
        Battle();
        GameController.clickNumber = Conversation.Act("continue");
        Key();
        PlayerPrefs.SetString("shopa0", "第2間流浪商店");
        Get<GameController>("Gamecontroller").Saving("a0");
        Title(true);
        Key(Return);
        Key();
        Assert.Equal("Stage2", Scene);
        Assert.Equal(-1000, Boss.hp);
        Assert.Equal(Status.die, Boss.status);
        Assert.Equal(338.6f, Boss.transform.position.x, 1);
        Assert.False(Get<Collider2D>("Boss").enabled);
        Assert.False(Shown("BossHP") || Shown("BossWall"));
        GameController.weapons.Add(Weapon.weapons[2]);
        Place(336, 2);
        Key(F);
        Wait(0.6f);
        Assert.Equal(-1000, Boss.hp);
        Assert.Equal("continue", Act);
    }

    [Fact]
    public void DyingInTheFightResetsTheBoss()
    {
        Battle();
        Boss.hp = 50;
        Boss.lowHp = true;
        Wait(1);
        GameController.HP = 0;
        Wait(1.55f);
        Assert.Equal((360, false, Status.idle), (Boss.hp, Boss.lowHp, Boss.status));
        Assert.Equal(342.28f, Boss.transform.position.x, 1);
        Assert.False(Shown("BossWall"));
        Assert.True(Get<CameraController>("主要攝影機").boss);
        Wait(0.5f);
        Assert.Equal(100, GameController.HP);
        Assert.Equal(Conversation.Act("continue") + 1, GameController.clickNumber);
        Assert.False(Get<CameraController>("主要攝影機").boss);
        Assert.Equal(Pos("red0").x, Pos("主要攝影機").x);
    }
}
