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
        Assert.Equal(Conversation.Talk[0].Say, Text("TalkText"));
        Assert.Equal("crystal", Get<UnityEngine.UI.Image>("Portrait").sprite.name);
        Assert.False(Shown("HP"));
        Key(G);
        Assert.Equal("red", Get<UnityEngine.UI.Image>("Portrait").sprite.name);
        Key(Return);
        Key();
        Assert.Equal("start", Act);
        Assert.False(Shown("Talk"));
        Assert.True(Shown("HP") && Shown("Skill") && Shown("Coin"));
        Assert.Equal(3, GameController.step);
        Key(Return);
        Assert.Equal("start", Act);
    }

    [Fact]
    public void StartBarrierLeadsThroughTheFallToTheBossTalkAtTheGate()
    {
        NewGame();
        Place(97, 22);
        Hold(RightArrow, 0.5f);
        Assert.Equal(Conversation.Act("sword") + 1, GameController.clickNumber);
        Assert.True(Get<Collider2D>("結界1").isTrigger);
        Wait(2);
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
        Assert.False(GameController1.seeBoss);
    }
}
