/*
 * Checks dialogue flow and story progress through the same Play helpers: talks advanced by Return
 * or G, barriers and the boss gate, saving and reloading, and event colliders. Each act opens at
 * Conversation.Act(name) + 1, which the tests compare with GameController.clickNumber. DeathTests
 * then checks that each of the first three revivals opens its own talk and the fourth goes
 * straight back to play.
 */
using UnityEngine;
using Xunit;
using static Play;

public class StoryTests
{
    [Fact]
    public void TalkMovesByEnterOrGAndHandsOverToPlay()
    {
        Title();
        Key(Return);
        Key();
        Assert.Equal(0, GameController.clickNumber);
        // Return on the title opens the first line with the crystal portrait and the HUD hidden.
        Assert.Equal(Conversation.Talk[0].Say, Text("TalkText"));
        Assert.Equal("crystal", Get<UnityEngine.UI.Image>("Portrait").sprite.name);
        Assert.False(Shown("HP"));
        Key(G);
        Assert.Equal("red", Get<UnityEngine.UI.Image>("Portrait").sprite.name);
        Key(Return);
        Key();
        // Ending the talk with Return hands over to "start", shows the HUD and sets step to 3.
        Assert.Equal("start", Act);
        Assert.False(Shown("Talk"));
        Assert.True(Shown("HP") && Shown("Skill") && Shown("Coin"));
        Assert.Equal(3, GameController.step);
        // Return during play starts no talk.
        Key(Return);
        Assert.Equal("start", Act);
    }

    [Fact]
    public void StartBarrierLeadsThroughTheFallToTheBossTalkAtTheGate()
    {
        NewGame();
        Place(97, 22);
        Hold(RightArrow, 0.5f);
        // Walking right from 97 triggers the sword talk and opens barrier 結界1.
        Assert.Equal(Conversation.Act("sword") + 1, GameController.clickNumber);
        Assert.True(Get<Collider2D>("結界1").isTrigger);
        Wait(2);
        // After falling for two seconds the player rests at y = 1.8.
        Assert.Equal(1.8f, Pos("red0").y, 2);
        Key(G);
        Key();
        Assert.Equal("boss", Act);
        Place(298, 2);
        Hold(RightArrow, 0.5f);
        Assert.Equal(Conversation.Act("boss") + 1, GameController.clickNumber);
        Assert.True(Shown("BossWall"));
        Key(G);
        Key(G);
        Key();
        Assert.Equal("battle", Act);
        // Ending the boss talk enters "battle" with seeBoss still false.
        Assert.False(GameController1.seeBoss);
        Place(99.6f, 10);
        Wait(0.5f);
        Assert.Equal(10, Pos("red0").y);
    }

    [Fact]
    public void BarriersOpenAtLoadPastTheirStageAndEventsMoveTheStory()
    {
        NewGame();
        Assert.False(Get<Collider2D>("結界1").isTrigger);
        GameController.monsterNumber = 0;
        // Saving with monsterNumber 0 and reloading opens both barriers at load time.
        Get<GameController>("Gamecontroller").Saving("a0");
        Engine.Load("Stage1");
        Assert.True(Get<Collider2D>("結界1").isTrigger);
        Assert.Equal(0, Obj("結界2").layer);

        GameObject sky = new GameObject("sky");
        sky.transform.position = new Vector3(0, 40, 0);
        EventCollider skyEvent = sky.AddComponent<EventCollider>();
        Key();
        // An event placed high at y = 40 replays the start talk and adds 4 to the note.
        skyEvent.Event();
        Key();
        Assert.Equal(Conversation.Act("start") + 1, GameController.clickNumber);
        Key(G);
        Key();
        Assert.Equal("start", Act);
        Assert.Contains("4", Get<GameController>("Gamecontroller").saveDate.note);

        GameObject hidden = new GameObject("hidden");
        hidden.AddComponent<EventCollider>().Event();
        Key();
        Assert.Equal(Conversation.Act("die3") + 1, GameController.clickNumber);
        // An event at the origin opens the die3 talk and adds 8, 9 and 10 to the note.
        Assert.Equal("0,1,2,4,8,9,10", Get<GameController>("Gamecontroller").saveDate.note);
        Key(G);
        Key();
        Assert.Equal("start", Act);
    }
}

public class DeathTests
{
    [Fact]
    public void EachOfThreeRevivalsHasItsTalkThenReturns()
    {
        Play.NewGame();
        Play.Place(20, 22);
        for (int death = 1; death <= 4; death++)
        {
            GameController.HP = 0;
            Play.Key();
            // At HP 0 the game sets HP to −1000 and empties the HP bar.
            Assert.Equal(-1000, GameController.HP);
            Assert.Equal(0, Play.Get<UnityEngine.UI.Image>("HP").fillAmount);
            Play.Wait(2.1f);
            // After 2.1 s the player is back at x = 20 with HP 100.
            Assert.Equal(100, GameController.HP);
            Assert.Equal(20, Play.Pos("red0").x);
            if (death == 4)
            {
                Assert.Equal("start", Play.Act);
                break;
            }
            // The leading "" lets the death number index directly: deaths 1 to 3 open continue,
            // die1 and die2.
            Assert.Equal(Conversation.Act(new[] { "", "continue", "die1", "die2" }[death]) + 1, GameController.clickNumber);
            Play.Place(Play.Pos("蛇").x - 2, 22);
            Play.Key();
            // Touching 蛇 while a revival talk is open costs no HP.
            Assert.Equal(100, GameController.HP);
            Play.Place(20, 22);
            Play.Key(Play.G);
            Play.Key();
            Assert.Equal("start", Play.Act);
        }
    }
}
