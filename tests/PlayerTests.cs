/*
 * Drives the game through the static Play helpers to check player control, combat, pickups,
 * skills, monster patrols and the camera. Each test begins with NewGame, then moves the player
 * with Place, Hold and Key and advances time with Wait before asserting on object state. The tests
 * also write static game state such as GameController.weapons, GameController.monsterNumber and
 * Bag.CrystalLevel directly.
 */
using System.IO;
using System.Linq;
using GalriTor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class PlayerTests
{
    /// <summary>
    /// Takes the newest spawned fireball, or null if none exists, so a test can keep one instance
    /// and watch it disappear.
    /// </summary>
    static GameObject FireBall => Engine.Objects.LastOrDefault(g => g.name == "FireBall(Clone)");

    [Fact]
    public void ArrowsWalkAndTurnThePlayer()
    {
        NewGame();
        Hold(RightArrow, 1);
        // One second of held right arrow should cover about 5 units, which puts the walk speed at
        // about 5 units per second.
        Assert.InRange(Pos("red0").x, 4.8f, 5.2f);
        Assert.Equal(1, Obj("red0").transform.localScale.x);
        Hold(LeftArrow, 0.5f);
        Assert.Equal(-1, PlayerController.LR);
        Assert.Equal(-1, Obj("red0").transform.localScale.x);
        Assert.True(Get<Animator>("red0").GetBool("Run"));
    }

    [Fact]
    public void StrikeHurtsAndKillsTheMonsterInFrontWhichComesBackWhole()
    {
        NewGame();
        MonsterHurt snail = Get<MonsterHurt>("蝸牛");
        Animator animator = Get<Animator>("蝸牛");
        Place(Pos("蝸牛").x - 2, 22);
        Key(F);
        // With no weapon added, F leaves the snail at full hp of 20.
        Assert.Equal(20, snail.hp);
        GameController.weapons.Add(Weapon.weapons[2]);
        Key(F);
        Key();
        // The added weapon takes 8 off: 20 becomes 12.
        Assert.Equal(12, snail.hp);
        Assert.Contains("觸發受傷", animator.triggers);
        // The health bar scales with hp over max: 12 / 20 = 0.6.
        Assert.Equal(0.6f, Obj("蝸牛").transform.Find("血條").localScale.x, 3);
        Key(F);
        Key(F);
        Key();
        Assert.True(animator.GetBool("開關死亡"));
        // The count drops by one to 99 at the kill, and the respawn below must not change it.
        Assert.Equal(99, GameController.monsterNumber);
        Wait(1);
        Assert.False(Shown("蝸牛"));
        Assert.Equal(99, GameController.monsterNumber);
        Place(30, 22);
        Wait(10);
        Assert.True(Shown("蝸牛"));
        Assert.False(animator.GetBool("開關死亡"));
        Assert.Equal(20, snail.hp);
        Assert.Equal("蝸牛移動", animator.state);
        // After the respawn the snail must stay inside the patrol range checked in the patrol
        // test.
        for (int i = 0; i < 400; i++)
        {
            Key();
            Assert.InRange(Pos("蝸牛").x, 51.5f, 58.5f);
        }
    }

    [Fact]
    public void TheLastOfTheHundredMonstersGivesNoteThreeAndPowerOnce()
    {
        NewGame();
        // Starting the count at 1 makes this snail the last monster.
        GameController.monsterNumber = 1;
        GameController.weapons.Add(Weapon.weapons[2]);
        Place(Pos("蝸牛").x - 2, 22);
        Key(F);
        Key(F);
        // Three strikes of 8 take hp 20 to 12, 4 and then below zero.
        Key(F);
        Wait(0.1f);
        Assert.Equal(0, GameController.monsterNumber);
        Assert.Equal(3, GameController.power);
        Assert.Equal("0,1,2,3", Get<GameController>("Gamecontroller").saveDate.note);
    }

    [Fact]
    public void AMonstersTouchCostsHpButNotWithinTheFiveSecondsOfE()
    {
        NewGame();
        Place(Pos("蛇").x - 3, 22);
        Hold(RightArrow, 0.3f);
        Assert.Equal(90, GameController.HP);
        // The HP image shows HP over 100: 90 gives 0.9.
        Assert.Equal(0.9f, Get<Image>("HP").fillAmount, 3);
        Assert.Contains("Hurt", Get<Animator>("red0").triggers);

        // Level 10 unlocks E, which shows Fiiire for five seconds.
        Bag.CrystalLevel[0] = 10;
        Key(E);
        Key();
        Assert.True(Shown("Fiiire"));
        // Stepping away and back lets the second touch start fresh.
        Place(30, 22);
        Place(Pos("蛇").x - 3, 22);
        Hold(RightArrow, 0.3f);
        Assert.Equal(90, GameController.HP);
        Place(30, 22);
        Wait(5);
        Assert.False(Shown("Fiiire"));
        Place(Pos("蛇").x - 2, 22);
        Key();
        // Once Fiiire is hidden, a touch costs 10 again: 90 becomes 80.
        Assert.Equal(80, GameController.HP);
    }

    [Fact]
    public void ChestGivesItsWeaponOnceAndOnlyForAnIndexUnderFour()
    {
        NewGame();
        // Index 4 is not under four, so this chest opens but gives nothing.
        Scenes.Set(Get<Chest>("寶箱2"), "weapon", 4);
        Place(7, 22);
        // From x = 7 the walk passes both chests, yet only 劍 from 寶箱1 is gained.
        Hold(RightArrow, 1.2f);
        Assert.Equal(new[] { "劍" }, GameController.weapons.Select(w => w.name));
        Assert.Contains("Open", Get<Animator>("寶箱1").triggers);
        Assert.True(Get<Chest>("寶箱2").opened);
        Hold(LeftArrow, 1.2f);
        // Walking back over the opened chests adds no second weapon.
        Assert.Single(GameController.weapons);
    }

    [Fact]
    public void ACoinAddsOneSoundsHidesAndGoes()
    {
        NewGame();
        Place(14, 22);
        Hold(RightArrow, 0.3f);
        Assert.Equal(1, Bag.coin);
        Assert.Equal("1", Text("CoinUIText"));
        Assert.Equal(new[] { "金幣音效" }, Get<AudioSource>("金幣1").played);
        Assert.False(Get<SpriteRenderer>("金幣1").enabled);
        Wait(2);
        // The coin object is removed about two seconds after pickup.
        Assert.DoesNotContain(Engine.Objects, g => g.name == "金幣1");
    }

    [Fact]
    public void FireballDamageFollowsTheLevelAndBurstsAtAWall()
    {
        NewGame();
        Bag.CrystalLevel[0] = 3;
        Place(335, 2);
        Key(Q);
        Wait(0.5f);
        // The boss keeps hp 335 after a fireball at crystal level 3.
        Assert.Equal(335, Get<Boss_Move>("Boss").hp);

        Place(Pos("蝸牛").x - 4, 22);
        // Zero is called before each later Q press.
        Get<SkillManager>("red0").Zero();
        Key(Q);
        Wait(0.3f);
        Assert.True(Get<MonsterHurt>("蝸牛").hp <= 0);

        Place(-15, 22);
        Hold(LeftArrow, 0.1f);
        Get<SkillManager>("red0").Zero();
        Key(Q);
        // The reference is kept so that the burst can be checked after the object is destroyed.
        GameObject ball = FireBall;
        Wait(0.4f);
        // A destroyed Unity object converts to false, so this checks that the ball is gone.
        Assert.False(ball);
        Assert.Contains(Engine.Objects, g => g.name == "火焰爆炸(Clone)");
        Wait(0.5f);
        Assert.DoesNotContain(Engine.Objects, g => g.name == "火焰爆炸(Clone)");
    }

    [Fact]
    public void SkillsUnlockByLevelAndWaitTheirCooldowns()
    {
        NewGame();
        Place(0, 22);
        Key(W);
        Key(E);
        // At crystal level 0 neither W nor E does anything: x stays 0 and ElapsedTime3 stays 0.
        Assert.Equal(0, Pos("red0").x, 1);
        Assert.Equal(0, Get<SkillManager>("red0").ElapsedTime3);
        Bag.CrystalLevel[0] = 10;
        Key(W);
        // At level 10, W dashes 15 units facing right.
        Assert.Equal(15, Pos("red0").x, 1);
        Key(W);
        // A second W right away does not move the player.
        Assert.Equal(15, Pos("red0").x, 1);
        Wait(3);
        Hold(LeftArrow, 0.1f);
        Key(W);
        // Walking left for 0.1 s moves about 0.5 and the dash adds 15: 15 − 0.5 − 15 = −0.5.
        Assert.Equal(-0.5f, Pos("red0").x, 1);
        Key(Q);
        Wait(1);
        // One second into the Q cooldown the icon fills to about 0.1.
        Assert.Equal(0.1f, Get<Image>("SkillQ").fillAmount, 1);
        Key(Q);
        // The second Q during the cooldown spawns no extra fireball.
        Assert.Single(Engine.Objects, g => g.name == "FireBall(Clone)");
        Wait(9);
        Key(Q);
        // After the wait the first fireball is gone and a new one exists, so the count is one
        // again.
        Assert.Single(Engine.Objects, g => g.name == "FireBall(Clone)");
        Assert.Equal(0.02f, Get<SkillManager>("red0").ElapsedTime1, 3);

        Get<CrystalSkill>("小精靈").whoseSkill = WhoseSkill.Crystal2;
        StringWriter output = new StringWriter();
        // Console output is captured so the skill 2A message can be checked.
        System.Console.SetOut(output);
        Wait(10);
        Key(Q);
        // Standard output is restored with AutoFlush so that later tests still write to the
        // console.
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Contains("use skill 2A !!!", output.ToString());
    }

    [Fact]
    public void TheWDashStopsAtAWallAndBeforeTheBossFight()
    {
        NewGame();
        Bag.CrystalLevel[0] = 5;
        Place(-10, 22);
        Hold(LeftArrow, 0.02f);
        Key(W);
        // Level 5 still dashes, but a wall stops it after 10 units, short of 15.
        Assert.Equal(-20, Pos("red0").x, 1);
        Place(310, 2);
        Get<SkillManager>("red0").Zero();
        Hold(RightArrow, 0.02f);
        Key(W);
        // Facing right from 310, the dash stops at 320 instead of 325.
        Assert.Equal(320, Pos("red0").x, 1);
    }

    [Fact]
    public void MonstersPatrolTurnAtWallsAndWalkUpToAPlayerTheySee()
    {
        NewGame();
        float min = 99, max = 0;
        for (int i = 0; i < 600; i++)
        {
            Key();
            min = System.Math.Min(min, Pos("蝸牛").x);
            max = System.Math.Max(max, Pos("蝸牛").x);
        }
        // Over 600 frames the snail patrols between about 52 and 58.
        Assert.InRange(min, 51.5f, 52.5f);
        Assert.InRange(max, 57.5f, 58.5f);

        // A collider on layer 2 stands 1.5 inside the right end of the patrol.
        GameObject wall = new GameObject("test wall") { layer = 2 };
        wall.transform.position = new Vector3(max - 1.5f, 20, 0);
        wall.AddComponent<BoxCollider2D>();
        float turned = 0;
        Wait(4);
        for (int i = 0; i < 400; i++)
        {
            Key();
            turned = System.Math.Max(turned, Pos("蝸牛").x);
        }
        // With the wall in place, the snail turns about 4.1 units short of its old maximum.
        Assert.InRange(turned, max - 4.3f, max - 3.9f);
        Object.Destroy(wall);

        // Waits until the snail is left of 54 and moving left.
        Assert.True(Until(() => Pos("蝸牛").x < 54 && Get<Rigidbody2D>("蝸牛").velocity.x < 0, 10));
        Place(Pos("蝸牛").x + 3, 22);
        float x = Pos("red0").x;
        for (int i = 0; i < 600; i++)
        {
            Key();
            Assert.InRange(Pos("蝸牛").x, 51.5f, x - 1.9f);
        }
        // The snail walks up to the player and stops 2 units short.
        Assert.InRange(Pos("蝸牛").x, x - 2.1f, x - 1.9f);
    }

    [Fact]
    public void TheCameraFollowsThePlayerOnBothAxes()
    {
        NewGame();
        Hold(RightArrow, 1);
        Assert.Equal(Pos("red0").x, Pos("主要攝影機").x);
        Place(200, 2);
        // After a Place, both the x and y of the camera match the player's.
        Assert.Equal((Vector2)Pos("red0"), (Vector2)Pos("主要攝影機"));
    }
}
