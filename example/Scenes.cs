// The start's scenes: each is set up in code, as Unity's scene files would, with its buttons wired.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each pressable name to the object that must be active for it and the action it runs.
    /// Entries are only ever added or overwritten, so names from scenes already left stay here. Run
    /// refuses those names because Engine.Load clears every object they hang on.
    /// </summary>
    public static Dictionary<string, (GameObject under, Action onClick)> buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>
    /// Resets the quit flag so the game can be played again after an exit. Then it registers each
    /// scene builder under the name that Engine.Load and SceneManager.LoadScene use, and opens
    /// Title.
    /// </summary>
    public static void Start()
    {
        Engine.quit = false;
        Engine.scenes["Title"] = Title;
        Engine.scenes["Intro"] = Intro;
        Engine.scenes["WalkIn"] = WalkIn;
        Engine.scenes["Battle"] = Battle;
        Engine.scenes["Chlaymdia"] = Chlaymdia;
        Engine.scenes["Winner"] = Winner;
        Engine.Load("Title");
    }

    /// <summary>
    /// Places a new object at x on the ground line, with a renderer showing a sprite named by the
    /// given string.
    /// </summary>
    static GameObject Make(string name, float x, string sprite)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, 0);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        return g;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>
    /// Two-frame animations are named by appending " 1" and " 2": Frames("Pill walk") gives "Pill
    /// walk 1" and "Pill walk 2".
    /// </summary>
    static Sprite[] Frames(string name) => new[] { new Sprite(name + " 1"), new Sprite(name + " 2") };

    static void Button(string name, GameObject under, Action onClick) => buttons[name] = (under, onClick);

    /// <summary>
    /// Start carries Intro as its scene name. The tests expect clicking Start to load Intro,
    /// clicking Exit to quit, and one second of holding D to carry Daynamydia from 0 to about x 10.
    /// </summary>
    static void Title()
    {
        new GameObject("Start").AddComponent<StartGame>().sceneName = "Intro";
        new GameObject("Exit").AddComponent<exitGame>();
        Make("Daynamydia", 0, "Daynamydia").AddComponent<Movement>();
    }

    /// <summary>
    /// The Walk and Fight buttons hang on the Choices object, so they act only while it is active.
    /// The tests expect Walk to be refused until both lines have been shown, and then to load
    /// WalkIn.
    /// </summary>
    static void Intro()
    {
        RunDialogue dialogue = new GameObject("Narrator").AddComponent<RunDialogue>();
        dialogue.myText = Label("Story");
        dialogue.textDisplayed = new[]
        {
            new RunDialogue.TextDisplay { lineOfText = "Daynamydia wakes up.", displayTime = 1 },
            new RunDialogue.TextDisplay { lineOfText = "How will you evolve?", displayTime = 1 }
        };
        dialogue.buttonObjects = new GameObject("Choices");
        ChooseEvolution choose = dialogue.buttonObjects.AddComponent<ChooseEvolution>();
        Button("Walk", dialogue.buttonObjects, () => choose.ChooseEvol("WalkIn"));
        Button("Fight", dialogue.buttonObjects, () => choose.ChooseEvol("Battle"));
    }

    /// <summary>
    /// Player walks from -6 towards -2 and Pill from 6 towards 2. Pill2 is handed Pill's renderer,
    /// and the tests expect it to show the very sprite Pill shows. The tests expect lines flagged
    /// playerText to appear in PlayerText and the others in PillText, each with its clip playing,
    /// before Battle follows.
    /// </summary>
    static void WalkIn()
    {
        Walker("Player", -6, -2, true);
        SpriteRenderer pill = Walker("Pill", 6, 2, false);
        Make("Pill2", 8, "Pill").AddComponent<CopySprite>().othrPill = pill;
        GameObject g = new GameObject("Manager");
        g.AddComponent<AudioSource>();
        Manager manager = g.AddComponent<Manager>();
        manager.playerText = Label("PlayerText");
        manager.pillText = Label("PillText");
        manager.delayBetweenLines = 0.5f;
        manager.sceneAfterName = "Battle";
        manager.dialogue = new[]
        {
            new Manager.dialogueMoments { audClip = new AudioClip("Who"), textDisplayTime = 1, subtitlesForClip = "Who are you?", playerText = true },
            new Manager.dialogueMoments { audClip = new AudioClip("Power"), textDisplayTime = 1, subtitlesForClip = "Your new power.", playerText = false },
            new Manager.dialogueMoments { audClip = new AudioClip("Fight"), textDisplayTime = 1, subtitlesForClip = "Then let us fight!", playerText = true }
        };
    }

    /// <summary>
    /// The sprite, the idle frame and the walk frames are all named after the object. The
    /// Rigidbody2D lets the engine move the object by its velocity each frame, and the renderer
    /// returned is the new object's own.
    /// </summary>
    static SpriteRenderer Walker(string name, float x, float endX, bool player)
    {
        GameObject g = Make(name, x, name);
        g.AddComponent<Rigidbody2D>();
        MoveIn move = g.AddComponent<MoveIn>();
        move.walkAnim = Frames(name + " walk");
        move.idle = new Sprite(name);
        move.frameTime = 0.2f;
        move.player = player;
        move.endPos = new Vector3(endX, 0);
        move.speed = 0.5f;
        return g.GetComponent<SpriteRenderer>();
    }

    static void Battle()
    {
        GameObject bar = new GameObject("PlayerBar");
        Health health = bar.AddComponent<Health>();
        health.HPBar = bar.AddComponent<Slider>();
        // Nothing here keeps this label. The tests expect it to show the player's name and health
        // on two lines.
        Label("playerName");
        PlayerScript player = Fighter("Player", -6, "Daynamydia").AddComponent<PlayerScript>();
        player.GetComponent<SpriteRenderer>().flipX = true;
        player.health = 100;
        player.attack = 8;
        player.defence = 2;
        player.attackPos = new Vector3(-2, 0);
        // Option numbers passed to SetAttackChoiceNum count from 1, so Slash uses attackOpt[0] and
        // Poke uses attackOpt[1]. With attackOpt[0] set to 0 percent, the tests expect Slash to
        // miss.
        player.attackOpt = new[] { new PlayerScript.attackOptions { percentToHit = 100 }, new PlayerScript.attackOptions { percentToHit = 90 } };
        player.attackList = new GameObject("Attacks");
        player.myHealth = health;
        player.normalSprite = new Sprite("Daynamydia");
        player.walkAnimation = Frames("Daynamydia walk");
        player.attackAnimation = Frames("Daynamydia attack");
        player.hitAnimation = Frames("Daynamydia hit");
        player.deathAnimation = Frames("Daynamydia death");
        Button("Slash", player.attackList, () => { player.AttackChoice(1.5f); player.SetAttackChoiceNum(1); });
        Button("Poke", player.attackList, () => { player.AttackChoice(0.5f); player.SetAttackChoiceNum(2); });
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.gameoverText = Label("GameOver");
        manager.thisSceneName = "Battle";
        manager.nextSceneName = "Chlaymdia";
        // Turns go in this array's order, with the player first. The tests expect dead enemies to
        // be skipped and no turn to follow once the player is dead.
        manager.orderOfAttack = new[]
        {
            new GameManager.combatants { gameObject = player.gameObject, alive = true },
            new GameManager.combatants { gameObject = Enemy("Enemy1", "Germ", 4), enemy = true, alive = true },
            new GameManager.combatants { gameObject = Enemy("Enemy2", "Virus", 6), enemy = true, alive = true }
        };
    }

    static GameObject Fighter(string name, float x, string sprite)
    {
        GameObject g = Make(name, x, sprite);
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<AudioSource>().clip = new AudioClip(sprite + " hurt");
        return g;
    }

    /// <summary>
    /// Both enemies share attack 27 and defence 2. The tests expect two enemy turns to bring the
    /// player from 100 to 50 health, and one Slash to empty an enemy's 10 points. The enemy and its
    /// health bar point at each other, so each can reach the other.
    /// </summary>
    static GameObject Enemy(string name, string enemyName, float x)
    {
        EnemyScript enemy = Fighter(name, x, enemyName).AddComponent<EnemyScript>();
        enemy.enemyName = enemyName;
        enemy.myText = Label(name + "Name");
        enemy.enemyattack = 27;
        enemy.enemydefence = 2;
        enemy.animFrameTime = 0.2f;
        enemy.enemyattackPos = new Vector3(-1, 0);
        enemy.normalSprite = new Sprite(enemyName);
        enemy.walkAnimation = Frames(enemyName + " walk");
        enemy.attackAnimation = Frames(enemyName + " attack");
        enemy.hitAnimation = Frames(enemyName + " hit");
        enemy.deathAnimation = Frames(enemyName + " death");
        GameObject bar = new GameObject(name + "Bar");
        enemy.myHealthBar = bar.AddComponent<Enemy_Health>();
        enemy.myHealthBar.HPBar = bar.AddComponent<Slider>();
        enemy.myHealthBar.myEnemy = enemy;
        return enemy.gameObject;
    }

    /// <summary>
    /// The player starts at 0 between walls at -8 and 8, with a box on either side; only the one at
    /// -3 is marked as the left one. The camera starts at z -10, and the tests expect its x to
    /// follow the player's. Dragging the left box long enough brings the player to about -6, where
    /// the dialogue starts and then leads to Winner.
    /// </summary>
    static void Chlaymdia()
    {
        GameObject g = Make("Player", 0, "Daynamydia");
        g.AddComponent<Rigidbody2D>();
        PlayerControl player = g.AddComponent<PlayerControl>();
        player.idleFrame = new Sprite("Daynamydia");
        player.walkAnimation = Frames("Daynamydia walk");
        player.animFrameTime = 0.2f;
        player.speed = 2;
        player.leftWall = Make("LeftWall", -8, "Wall").transform;
        player.rightWall = Make("RightWall", 8, "Wall").transform;
        BoxControls left = Make("LeftBox", -3, "Box").AddComponent<BoxControls>();
        left.player = player;
        left.leftDirection = true;
        Make("RightBox", 3, "Box").AddComponent<BoxControls>().player = player;
        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<CameraFollow>().player = g.transform;
        GameObject full = Make("ChlaymdiaFull", -9, "Chlaymdia");
        full.AddComponent<AudioSource>();
        AnimNext anim = full.AddComponent<AnimNext>();
        anim.constantAnimation = Frames("Chlaymdia");
        anim.frameTime = 0.3f;
        ChlaymdiaControls talk = full.AddComponent<ChlaymdiaControls>();
        talk.playerText = Label("PlayerText");
        talk.chlaymediaText = Label("ChlaymdiaText");
        talk.delayBetweenLines = 0.5f;
        talk.sceneAfterName = "Winner";
        talk.dialogue = new[]
        {
            new ChlaymdiaControls.dialogueMoments { audClip = new AudioClip("Welcome"), textDisplayTime = 1, subtitlesForClip = "Welcome, little one.", playerText = false },
            new ChlaymdiaControls.dialogueMoments { audClip = new AudioClip("Home"), textDisplayTime = 1, subtitlesForClip = "I am home.", playerText = true }
        };
    }

    /// <summary>
    /// The tests expect the game to quit about a second after the last line is shown.
    /// </summary>
    static void Winner()
    {
        RunWinnerDialogue ending = new GameObject("Ending").AddComponent<RunWinnerDialogue>();
        ending.myText = Label("EndText");
        ending.textDisplayed = new[]
        {
            new RunWinnerDialogue.TextDisplay { lineOfText = "Chlaymdia is yours.", displayTime = 1 },
            new RunWinnerDialogue.TextDisplay { lineOfText = "The end.", displayTime = 1 }
        };
    }
}
