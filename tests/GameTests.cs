/*
 * Drives each scene through Program.Run with the same commands a player types, then checks the
 * result by reading active objects, their components and the engine's static fields. Each test
 * reopens its scene, because every object lives in static lists that a load clears. Test
 * parallelization is disabled since tests running at once would share that static state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Scenes.Start clears the quit flag and opens Title, and the second load then swaps Title for
    /// the wanted scene.
    /// </summary>
    static void Open(string scene)
    {
        Scenes.Start();
        Engine.Load(scene);
    }

    /// <summary>
    /// Looks only among active objects. A missing name leaves GameObject.Find with null, so the
    /// call throws a NullReferenceException.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string Said(string name) => Find<Text>(name).text;

    static float X(string name) => GameObject.Find(name).transform.position.x;

    /// <summary>
    /// Messages from Run are dropped, so tests that check a refusal call Run themselves.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    [Fact]
    public void TitleMovesStartsAndExits()
    {
        Open("Title");
        Do("key D 1");
        // One second is 60 frames of D held. The last argument is the number of decimal places
        // compared.
        Assert.Equal(10, X("Daynamydia"), 1);
        Do("click Exit");
        Assert.True(Engine.quit);
        Open("Title");
        Do("click Start");
        Assert.Equal("Intro", Engine.scene);
    }

    [Fact]
    public void IntroTypesItsLinesThenOffersTheChoices()
    {
        Open("Intro");
        Do("wait 0.1");
        // 0.1 s is 6 frames, and 6 characters have been typed by then.
        Assert.Equal("Daynam", Said("Story"));
        Do("wait 0.5");
        Assert.Equal("Daynamydia wakes up.", Said("Story"));
        Do("wait 1.5");
        Assert.Equal("How will you evolve?", Said("Story"));
        Assert.Equal("Walk can't be pressed now", Program.Run("press Walk"));
        // With no name, press finds no button and ends at the shared refusal, with an empty name.
        Assert.Equal("nothing active is named ", Program.Run("press"));
        Do("wait 1", "press Walk");
        Assert.Equal("WalkIn", Engine.scene);
    }

    [Fact]
    public void WalkInMeetsThenTalksThenLoadsBattle()
    {
        Open("WalkIn");
        Do("wait 2.5");
        Assert.InRange(X("Player"), -2, -1.9f);
        Assert.InRange(X("Pill"), 1.9f, 2);
        Assert.Same(Find<SpriteRenderer>("Pill").sprite, Find<SpriteRenderer>("Pill2").sprite);
        Assert.Equal("Who are you?", Said("PlayerText"));
        Assert.Equal("Who", Engine.playing.name);
        Do("wait 2");
        Assert.InRange(X("Player"), -2, -1.9f);
        Assert.Equal("", Said("PlayerText"));
        Assert.Equal("Your new power.", Said("PillText"));
        Assert.Equal("Power", Engine.playing.name);
        Do("wait 1");
        Assert.Equal("Your new power.", Said("PillText"));
        Do("wait 0.5");
        Assert.Equal("Then let us fight!", Said("PlayerText"));
        Assert.Equal("Fight", Engine.playing.name);
        Do("wait 2");
        Assert.Equal("Battle", Engine.scene);
    }

    [Fact]
    public void BattleIsWonWhenEveryEnemyIsDead()
    {
        Open("Battle");
        Do("wait 1.2");
        // Enemy labels show the name, two tabs and the health, and at full health the bar is 1.
        Assert.Equal("Germ\t\t10", Said("Enemy1Name"));
        Assert.Equal(1, Find<Slider>("Enemy1Bar").value);
        Assert.Equal(-2, X("Player"), 0.1);
        Do("press Slash", "click Enemy1", "wait 1");
        Assert.Equal(0, Find<EnemyScript>("Enemy1").enemyhealth);
        Assert.Equal(0, Find<Slider>("Enemy1Bar").value);
        Assert.Equal("Germ\t\tX", Said("Enemy1Name"));
        Do("wait 1.5");
        Assert.True(X("Enemy2") < 6);
        // A dead enemy stays where it fell while the next enemy walks in for its turn.
        Assert.Equal(4, X("Enemy1"));
        Do("wait 4.5", "press Slash", "click Enemy2", "wait 3");
        Assert.Equal("BOOM YOU WIN, SPREAD THE DISEASE!!", Said("GameOver"));
        Do("wait 4");
        Assert.Equal("Chlaymdia", Engine.scene);
    }

    [Fact]
    public void BattleIsLostWhenThePlayerIsDead()
    {
        Open("Battle");
        Find<PlayerScript>("Player").walkAnimation = new[] { new Sprite("walk 1"), new Sprite("walk 2"), new Sprite("walk 3") };
        Do("wait 1.2", "press Poke", "click Enemy1", "wait 9");
        // Both enemies have had a turn, leaving 50 of 100, and the bar holds the fraction 0.5.
        Assert.Equal(50, Find<PlayerScript>("Player").health);
        Assert.Equal(0.5f, Find<Slider>("PlayerBar").value);
        Assert.Equal("Daynamydia\n50", Said("playerName"));
        Do("press Poke", "click Enemy1", "wait 8");
        Assert.Equal(0, Find<PlayerScript>("Player").health);
        Assert.Equal(0, Find<Slider>("PlayerBar").value);
        Assert.Equal("Daynamydia\nX", Said("playerName"));
        Do("wait 2");
        Assert.Equal("Yeah you lost bruh.", Said("GameOver"));
        Do("wait 4");
        // A loss reloads Battle itself, so the player is back at 100.
        Assert.Equal("Battle", Engine.scene);
        Assert.Equal(100, Find<PlayerScript>("Player").health);
    }

    [Fact]
    public void ChlaymdiaIsReachedByDraggingTheLeftBox()
    {
        Open("Chlaymdia");
        Do("drag RightBox 5");
        Assert.Equal(6, X("Player"), 0.1);
        Do("drag LeftBox 2", "wait 1");
        Assert.Equal(2, X("Player"), 0.1);
        Assert.Equal(X("Player"), X("Camera"));
        Do("drag LeftBox 5");
        Assert.Equal(-6, X("Player"), 0.1);
        Assert.Equal("Welcome, little one.", Said("ChlaymdiaText"));
        Assert.Equal("Welcome", Engine.playing.name);
        Do("wait 2.2");
        Assert.Equal("I am home.", Said("PlayerText"));
        Do("wait 4");
        Assert.Equal("Winner", Engine.scene);
    }

    [Fact]
    public void WinnerTypesItsLinesThenQuits()
    {
        Open("Winner");
        Do("wait 1");
        Assert.Equal("Chlaymdia is yours.", Said("EndText"));
        Do("wait 1");
        Assert.Equal("The end.", Said("EndText"));
        Assert.False(Engine.quit);
        Do("wait 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void DamageIsNeverBelowOne()
    {
        Open("Battle");
        Do("wait 0");
        // A blow of 1 against defence 2 still takes 1 point: the enemy drops to 9 of 10, a bar of
        // 0.9.
        Find<EnemyScript>("Enemy1").TakeDamage(1);
        Find<PlayerScript>("Player").TakeDamage(1);
        Assert.Equal("Germ\t\t9", Said("Enemy1Name"));
        Assert.Equal(0.9f, Find<Slider>("Enemy1Bar").value, 0.001);
        Assert.Equal("Daynamydia\n99", Said("playerName"));
    }

    [Fact]
    public void AMissLeavesTheEnemyAsItWas()
    {
        Open("Battle");
        Find<PlayerScript>("Player").attackOpt[0].percentToHit = 0;
        Do("wait 1.2", "press Slash", "click Enemy1", "wait 1");
        Assert.Equal(10, Find<EnemyScript>("Enemy1").enemyhealth);
        Assert.True(X("Player") < -2.1f);
    }

    [Fact]
    public void NoTargetIsSetTooEarlyOrOnADeadEnemy()
    {
        Open("Battle");
        // A click before the player's turn, and a Slash with no target, leave the player at its
        // start and Enemy1 untouched.
        Do("wait 0.5", "click Enemy1", "wait 0.7", "press Slash", "wait 1");
        Assert.Equal(-2, X("Player"), 0.1);
        Assert.Equal(10, Find<EnemyScript>("Enemy1").enemyhealth);
        // Clicking Enemy1 after it has been slain starts no attack, so the player stays put and
        // Enemy2 keeps its health.
        Do("click Enemy1", "wait 7", "press Slash", "click Enemy1", "wait 1");
        Assert.Equal(-2, X("Player"), 0.1);
        Assert.Equal(10, Find<EnemyScript>("Enemy2").enemyhealth);
    }

    [Fact]
    public void TurnsSkipTheDeadAndStopWithThePlayer()
    {
        Open("Battle");
        // Slash kills Enemy2, so the turn order skips it and it never leaves x 6.
        Do("wait 1.2", "press Slash", "click Enemy2", "wait 6");
        Assert.Equal(6, X("Enemy2"));
        Assert.Equal(-2, X("Player"), 0.1);
        Open("Battle");
        // At 25 health the first enemy blow kills the player, and Enemy2 never gets a turn.
        Find<PlayerScript>("Player").health = 25;
        Do("wait 1.2", "press Poke", "click Enemy1", "wait 6");
        Assert.Equal(0, Find<PlayerScript>("Player").health);
        Assert.Equal(6, X("Enemy2"));
    }
}
