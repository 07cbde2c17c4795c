// Plays the game through the scenes as example/ builds them, on typed keys, and checks what the
// scripts hold and what a player would see and hear. The stand-in's state is static, so the tests
// run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for every test, so this constructor runs before each one: console
/// output is captured and the program is started again with Program.Begin.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Everything the game prints goes here. Heard drains it, so each assertion sees only the text
    /// printed since the previous drain.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Output is redirected before Program.Begin, so anything printed during start-up is
        // captured too.
        Console.SetOut(output);
        Program.Begin();
    }

    /// <summary>
    /// Scenes.manager is read again on every access rather than kept in a field.
    /// </summary>
    static GameplayManager manager => Scenes.manager;

    /// <summary>
    /// Sends each line to Program.Play in order and keeps only the last status; with no lines it
    /// returns null. The tests pass a number of seconds, a key name, or both, as in "1.5
    /// LeftArrow".
    /// </summary>
    static string Play(params string[] lines)
    {
        string status = null;
        foreach (var line in lines)
        {
            status = Program.Play(line);
        }
        return status;
    }

    /// <summary>What was printed since the last call.</summary>
    string Heard()
    {
        var text = output.ToString();
        // Clearing after the read means the next call returns only newer text.
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>
    /// Looks up the breakable by object name and returns the InteractableObject on it or on a
    /// child; that object is the repair prompt the tests drive.
    /// </summary>
    static InteractableObject Prompt(string breakable) => GameObject.Find(breakable).GetComponentInChildren<InteractableObject>();

    /// <summary>With this seed the first object to break, 2 seconds in, is the baby, 3 units to the left.</summary>
    static InteractableObject BreakAndWalk()
    {
        Host.Load("GameScene");
        // The Walking test shows one second of LeftArrow taking the player to x = -2, so 1.5
        // seconds reaches about x = -3.
        Play("2.1", "1.5 LeftArrow");
        return Prompt("Baby");
    }

    static InteractableObject OpenPrompt()
    {
        var prompt = BreakAndWalk();
        // Space opens the prompt, and the extra 0.1 seconds passes before the caller inspects it.
        Play("Space", "0.1");
        return prompt;
    }

    static void Mistakes(InteractableObject prompt, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The key pressed is never the expected one: A when W is expected, W otherwise. Then
            // 0.3 seconds pass before the next press.
            Play(prompt.commandObjects[prompt.currentCommand].keyCode == KeyCode.W ? "A" : "W", "0.3");
        }
    }

    /// <summary>
    /// The cursor starts on play, so no moves opens Intructions. One DownArrow reaches credits,
    /// UpArrow wraps up to exit, and three DownArrows wrap back to play.
    /// </summary>
    [Theory]
    [InlineData("", "scene Intructions")]
    [InlineData("DownArrow", "scene Credits")]
    [InlineData("UpArrow", "quit")]
    [InlineData("DownArrow DownArrow DownArrow", "scene Intructions")]
    public void Menu_AnyKeyShowsTheOptionsAndSpaceOpensTheOneUnderTheCursor(string moves, string opened)
    {
        // Before any key is pressed, the menu status shows only the prompt.
        Assert.Equal("Menu: Press any key", Play("1"));
        Play("A");
        Assert.True(Scenes.menu.play.enabled && Scenes.menu.credits.enabled && Scenes.menu.exit.enabled && Scenes.menu.cursor.enabled);
        foreach (var move in moves.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            Play(move, "0.5");
        }
        // Drops the output printed while moving, so the check below sees only what Space caused.
        Heard();
        Play("Space");
        Assert.Contains(opened, Heard());
    }

    [Fact]
    public void Instructions_LeadToTheMapAfterThreeSecondsOrAtOnceOnSpace()
    {
        // A on the menu shows the options and Space opens Intructions. After 2.9 seconds the scene
        // is still Intructions, and another 0.2 seconds crosses three seconds.
        Play("A", "Space", "2.9");
        Assert.Equal("Intructions", Host.scene);
        Play("0.2");
        Assert.Equal("Mapamundi", Host.scene);
        Host.Load("Intructions");
        Play("Space");
        Assert.Equal("Mapamundi", Host.scene);
    }

    [Fact]
    public void LevelMap_ArrowsMoveTheTrainOverThreeStopsWrappingAndSpaceStartsTheGame()
    {
        Host.Load("Mapamundi");
        // LeftArrow from the first stop wraps to level 3, which is index 2 in levels. Two
        // RightArrows then wrap to 1 and step to 2.
        Assert.Equal("Mapamundi: level 3", Play("1", "LeftArrow", "1"));
        Assert.Equal(Scenes.levelSelect.levels[2].transform.position, Scenes.levelSelect.train.transform.position);
        Assert.Equal("Mapamundi: level 1", Play("RightArrow", "1"));
        Assert.Equal("Mapamundi: level 2", Play("RightArrow", "1"));
        Play("Space");
        Assert.Equal("GameScene", Host.scene);
    }

    [Fact]
    public void Walking_MovesThePlayerWithStepsAndPansTheCameraIntoTheNextCarriage()
    {
        Host.Load("GameScene");
        var player = manager.player;
        Play("1 LeftArrow");
        Assert.Equal(-2, player.transform.position.x, 2);
        Assert.False(player.spriteRenderer.flipX);
        Assert.Contains("sound Step", Heard());
        // Facing right sets flipX, and facing left clears it.
        Play("2.9 RightArrow");
        Assert.True(player.spriteRenderer.flipX);
        var x = player.transform.position.x;
        Assert.InRange(x, 3.5f, 4);
        // With no key held, 1.1 more seconds pans the camera to x = 8 and carries the player 1.5
        // units forward.
        Play("1.1");
        Assert.Equal(8, manager.mainCamera.transform.position.x, 3);
        Assert.Equal(x + 1.5f, player.transform.position.x, 3);
        Assert.Contains("sound Whoosh", Heard());
    }

    [Fact]
    public void Breaking_StartsTwoSecondsInFillsTheGaugeAndShowsTheToolAndABlinkingWarning()
    {
        Host.Load("GameScene");
        Assert.Contains("broken none", Play("1.9"));
        // The first break lands between 1.9 and 2.1 seconds. The tool stays hidden until the
        // player reaches the broken object.
        Assert.Contains("broken Baby, warning none, tool hidden", Play("0.2"));
        Assert.True(manager.fireSlider.value > 0);
        Assert.Contains("tool shown", Play("1.5 LeftArrow"));
        // After six seconds walking right, the baby is behind the player, so the warning points
        // left. Its alpha changing across 0.3 seconds is the blink.
        Assert.Contains("warning left", Play("6 RightArrow"));
        var sign = manager.leftWarning.image;
        var alpha = sign.color.a;
        Play("0.3");
        Assert.NotEqual(alpha, sign.color.a);
    }

    [Fact]
    public void Breaking_ComesFiveToSixSecondsApartUpToTheCap()
    {
        Host.Load("GameScene");
        Play("2.1");
        // The next break time lies in (5, 6]. After 30 more seconds the active count has stopped
        // at a cap of three.
        Assert.InRange(manager.timeToBreak, 5.0001f, 6);
        Play("30");
        Assert.Equal(3, manager.interactableObjects.Count(o => o.isActive));
    }

    static string Look(GameObject breakable)
    {
        var fire = breakable.transform.Find("Fire");
        var water = breakable.transform.Find("Water");
        var floor = breakable.transform.Find("Broken floor");
        // The ?. operators turn a missing child or component into an empty field, so two equal
        // strings mean the visible state is unchanged.
        return $"{fire?.gameObject.activeSelf} {water?.gameObject.activeSelf} {floor?.GetComponent<SpriteRenderer>().enabled} "
            + $"{breakable.GetComponent<SpriteRenderer>()?.sprite.name} {breakable.GetComponent<Light>()?.color.r} {breakable.GetComponent<Animator>()?.GetBool("isOnFire")}";
    }

    [Fact]
    public void Breakables_StartTheirSoundAndLookOnBreakingAndEndThemOnRepair()
    {
        Host.Load("GameScene");
        Play("1");
        // Only these five change how they look when broken. The rest only start a sound.
        var changesLook = new[] { "Bartender", "Floor", "Lamp", "Toilet", "Window" };
        foreach (var name in new[] { "Baby", "Bartender", "Boiler", "Box", "Chair", "Cup", "FireBarril", "Floor", "Footstool", "Lamp", "Toilet", "WaterBarril", "Window" })
        {
            var breakable = GameObject.Find(name);
            var prompt = breakable.GetComponentInChildren<InteractableObject>();
            // The sound comes from the "Fire" child when there is one, and from the object itself
            // otherwise.
            var sound = (breakable.transform.Find("Fire") ?? breakable.transform).GetComponent<AudioSource>();
            var look = Look(breakable);
            // Forcing isActive and then FINISH, each followed by an empty line, runs the break and
            // repair paths without waiting for timers or keys.
            prompt.isActive = true;
            Play("");
            Assert.True(sound.isPlaying, name);
            Assert.Equal(changesLook.Contains(name), look != Look(breakable));
            prompt.state = CommandState.FINISH;
            Play("");
            Assert.False(sound.isPlaying, name);
            Assert.Equal(look, Look(breakable));
            Assert.Equal(CommandState.WAITING_TO_ENTER, prompt.state);
        }
        var light = GameObject.Find("Lamp").GetComponent<Light>();
        var flickered = false;
        // Up to 720 empty lines are sent, and the loop stops as soon as the lamp's intensity is
        // exactly 1.
        for (int i = 0; i < 12 * 60 && !flickered; i++)
        {
            Play("");
            flickered = light.intensity == 1;
        }
        Assert.True(flickered);
    }

    [Fact]
    public void Repairing_RightKeysDimAndPlayTheScaleAndSuccessCutsTheDamage()
    {
        var prompt = OpenPrompt();
        Assert.Equal(4, prompt.commandObjects.Count);
        Assert.True(manager.player.smoke.activeSelf);
        Assert.Equal("10", prompt.timerText.text);
        var keys = prompt.commandObjects.ToList();
        Heard();
        Play(keys[0].keyCode.ToString());
        // A correct key fades to alpha 0.4 and plays a note of the scale, starting with "Do".
        Assert.Equal(0.4f, keys[0].spriteRenderer.color.a);
        Assert.Contains("sound Do", Heard());
        Play(keys[1].keyCode.ToString(), keys[2].keyCode.ToString());
        var damage = manager.repairTimer;
        Play(keys[3].keyCode.ToString(), "0.1");
        Assert.Equal(GameState.WALKING, manager.gameState);
        // The 0.05 margin covers the 0.1 seconds after the last key. For example, with damage 20
        // the check expects 18 to 18.05.
        Assert.InRange(manager.repairTimer, damage * 0.9f, damage * 0.9f + 0.05f);
        // Success costs no heart, so lives stay at the six the game starts with.
        Assert.Equal(6, manager.player.lifes.lives);
        Assert.False(manager.player.smoke.activeSelf || prompt.isActive || prompt.canBeActivated);
        // After the ten-second wait the same prompt can be activated again.
        Play("10");
        Assert.True(prompt.canBeActivated);
    }

    [Theory]
    [InlineData("mistakes", 6, 5)]
    [InlineData("countdown", 6, 5)]
    [InlineData("countdown", 0, 0)]
    public void Repairing_FailsOnThreeMistakesOrTheCountdownAndCostsAHeart(string how, int lives, int livesAfter)
    {
        var prompt = OpenPrompt();
        manager.player.lifes.lives = lives;
        if (how == "mistakes")
        {
            Play(prompt.commandObjects[0].keyCode.ToString());
            Heard();
            Mistakes(prompt, 1);
            // A wrong key sends the prompt back to its first command and restores that key's full
            // alpha.
            Assert.Equal(0, prompt.currentCommand);
            Assert.Equal(1f, prompt.commandObjects[0].spriteRenderer.color.a);
            Assert.Contains("sound Buzzer", Heard());
            Mistakes(prompt, 2);
        }
        else
        {
            // Ten seconds runs out the countdown that the prompt's timer text starts at.
            Play("10");
        }
        Play("0.1");
        Assert.Equal(GameState.WALKING, manager.gameState);
        // With zero lives a failure leaves the count at zero. The heart at the new count's index
        // is hidden.
        Assert.Equal(livesAfter, manager.player.lifes.lives);
        Assert.False(manager.player.lifes.heartPieces[livesAfter].activeSelf);
        Assert.Contains("sound HIT perdida CRZN", Heard());
        Assert.False(prompt.isActive || prompt.canBeActivated);
    }

    [Fact]
    public void Repairing_EachPromptStartsWithNoMistakes()
    {
        var prompt = OpenPrompt();
        Mistakes(prompt, 3);
        // After 10.1 seconds the failed prompt can be used again, so it is forced active and
        // reopened.
        Play("10.1");
        prompt.isActive = true;
        Play("", "Space", "0.1");
        Assert.Equal(0, prompt.triesCounter);
        Mistakes(prompt, 3);
        Assert.Equal(GameState.WALKING, manager.gameState);
        // Two failures take 6 lives to 4. The second failure needed three fresh mistakes, because
        // triesCounter started from zero.
        Assert.Equal(4, manager.player.lifes.lives);
    }

    [Theory]
    [InlineData(0.5f, 4, 3, 0.1f)]
    [InlineData(0.6f, 6, 4, 0.08f)]
    [InlineData(0.9f, 8, 5, 0.05f)]
    public void Repairing_PromptAndBreakingGrowWithRaceProgress(float progress, int keys, int cap, float percentage)
    {
        var prompt = BreakAndWalk();
        // Race progress is set as a share of totalRaceTime before Space, so key count, break cap
        // and percentage are read at that share.
        manager.raceTimer = progress * manager.totalRaceTime;
        Play("Space", "0.1");
        Assert.Equal(keys, prompt.commandObjects.Count);
        Assert.Equal(cap, manager.maxBrokenObjects);
        // At 0.5 the percentage is 0.1, the same tenth the success test sees cut from repairTimer.
        Assert.Equal(percentage, manager.percentage);
    }

    [Fact]
    public void Repairing_PromptsCanAskForEveryKey()
    {
        Host.Load("GameScene");
        Play("");
        var prompt = Prompt("Baby");
        var asked = new HashSet<KeyCode>();
        // Ten rounds of eight keys give 80 draws, so DownArrow turns up in the union.
        for (int i = 0; i < 10; i++)
        {
            prompt.totalCommands = 8;
            prompt.UpdateInit();
            asked.UnionWith(prompt.commandObjects.Select(c => c.keyCode));
        }
        Assert.Contains(KeyCode.DownArrow, asked);
    }

    [Theory]
    [InlineData("race", "Victory")]
    [InlineData("damage", "GameOver")]
    public void EndOfRun_OpensItsSceneTwoSecondsLater(string end, string scene)
    {
        Host.Load("GameScene");
        Play("2.1");
        if (end == "race")
        {
            // Setting either timer 0.01 short of its total ends the run within the next update.
            // The scene changes only about two seconds later.
            manager.raceTimer = manager.totalRaceTime - 0.01f;
        }
        else
        {
            manager.repairTimer = manager.totalTimeToRepair - 0.01f;
        }
        Play("1.9");
        Assert.Equal("GameScene", Host.scene);
        Play("0.2");
        Assert.Equal(scene, Host.scene);
    }

    [Theory]
    [InlineData("Credits")]
    [InlineData("Victory")]
    [InlineData("GameOver")]
    public void EndScreens_SpaceReturnsToTheMenu(string scene)
    {
        Host.Load(scene);
        // A second of idling keeps the end screen up; only Space leaves it.
        Play("1");
        Assert.Equal(scene, Host.scene);
        Play("Space");
        Assert.Equal("Menu", Host.scene);
    }

    [Fact]
    public void SoundEffects_PlayOnAFreshSourceThatGoesWhenTheClipEnds()
    {
        Host.Load("GameScene");
        Play("");
        // Each sound gets its own untagged object, so the change in untagged objects counts the
        // sources.
        int Sources() => GameObject.FindGameObjectsWithTag("Untagged").Length;
        var before = Sources();
        Heard();
        manager.audioManager.CreateSFXWithClipName("bUZZER");
        // The clip name is matched regardless of case: "bUZZER" plays Buzzer.
        Assert.Equal("sound Buzzer", Heard().Trim());
        Assert.Equal(before + 1, Sources());
        Play("0.4");
        Assert.Equal(before + 1, Sources());
        // The source outlives 0.4 seconds and is gone by 0.6, when the clip has ended.
        Play("0.2");
        Assert.Equal(before, Sources());
        Heard();
        manager.audioManager.CreateSFXWithClipName("No such clip");
        Play("");
        // An unknown name prints nothing and creates no source.
        Assert.Equal("", Heard());
        Assert.Equal(before, Sources());
    }
}
