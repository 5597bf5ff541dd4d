/*
 * Plays the mission mode through Session, covering paging the stage chooser by arrows and swipes,
 * winning and losing missions and what each saves, finishing a stage, resuming spawning, and a tap
 * beside the back button. Each Session writes its arguments as lines of its own saved file, where
 * stagePass1=1 means one dojo mission is already passed.
 */
using Xunit;

public class MissionTests
{
    /// <summary>
    /// These are stage 1's three cells as printed with one pass saved: cell 1 shows its pass image,
    /// cell 2 can be clicked but is drawn at half alpha, and cell 3 is disabled.
    /// </summary>
    const string PASSED_OPEN_LOCKED = "  text textNum: \"1\"\n  image imgPass\n  button btnSelected\n"
        + "  text textNum: \"2\"\n  button btnSelected alpha 0.50\n  text textNum: \"3\"\n  button btnSelected (disabled) alpha 0.50\n";

    [Fact]
    public void ChooserPagesThroughTheStagesAndGoesBack()
    {
        using Session game = new Session("stagePass1=1");
        string page = game.run("click btnMission", "wait 0.5", "show");
        // The dot drawn in full marks the page shown, and the other dots are at half alpha.
        Assert.Contains("image imgTitle sprite UI/ChooseMission/title/dojo\n  image dot(Clone)\n  image dot(Clone) alpha 0.50\n", page);
        Assert.Contains(PASSED_OPEN_LOCKED, page);
        Assert.Contains("background scene/scene1/background", page);

        page = game.run("click btnArrowRight", "wait 0.5", "show");
        Assert.StartsWith("sound: slide", page);
        Assert.Contains("image imgTitle sprite UI/ChooseMission/title/forest\n  image dot(Clone) alpha 0.50\n  image dot(Clone)\n", page);
        Assert.Contains("button btnSelected alpha 0.50\n  text textNum: \"2\"\n  button btnSelected (disabled)", page);
        Assert.Contains("background scene/scene2/background", page);

        // A swipe of -100 goes on to the temple page and 100 comes back, while a swipe of 30 is
        // too short and leaves the forest page shown.
        Assert.Contains("title/temple", game.run("swipe -100", "wait 0.5", "show"));
        Assert.Contains("title/forest", game.run("swipe 100", "wait 0.5", "show"));
        Assert.Contains("title/forest", game.run("swipe 30", "wait 0.5", "show"));

        Assert.Contains("ad: interstitial", game.run("click btnArrowLeft", "wait 0.5", "click btnBack"));
        Assert.Contains("dialog dlgLogin", game.run("show"));
    }

    [Fact]
    public void WonMissionSavesItsPassAndOpensTheNextCell()
    {
        using Session game = new Session();
        Assert.Contains("line 2 (0.00, 1.50) \"Dojo 1\"", game.run("click btnMission", "wait 0.5", "click btnSelected 1", "wait 0.1", "show"));
        // Two landings win this mission, and the second prints the pass and firework sounds and
        // saves stagePass1 as 1.
        game.jumpOnBlock();
        string win = game.jumpOnBlock();
        Assert.Contains("sound: mission_pass", win);
        Assert.Contains("sound: firework", win);
        Assert.Equal("1", game.saved("stagePass1"));

        string page = game.run("wait 2", "show");
        Assert.Contains("title/dojo", page);
        Assert.Contains(PASSED_OPEN_LOCKED, page);
    }

    [Fact]
    public void PerfectOnlyMissionIsLostByAPlainLanding()
    {
        using Session game = new Session();
        game.run("click btnMission", "click btnArrowRight", "wait 0.5", "click btnSelected 1");
        // Tapping at 4.3 lands on the first block while it still moves, which stops it off the
        // middle, and the game goes on.
        game.jumpOnBlock(4.3f);
        Assert.True(gameManager.isGamePlay());
        // The next landing stops in the middle but above an off-centre block, so it prints
        // jump_down rather than a combo and ends the game without behit, leaving stagePass2 at 0.
        string landing = game.jumpOnBlock();
        Assert.Contains("sound: jump_down", landing);
        Assert.DoesNotContain("behit", landing);
        Assert.False(gameManager.isGamePlay());
        Assert.Contains("title/forest", game.run("wait 2", "show"));
        Assert.Equal("0", game.saved("stagePass2"));
    }

    // Completing the last mission of a stage opens the rate prompt, and MISSION_PASS becomes the
    // stage's type, which unlocks the role that waits for it.
    [Fact]
    public void CompletedStageOpensTheRatePromptAndSetsMissionPass()
    {
        using Session game = new Session("stagePass1=2");
        game.run("click btnMission", "wait 0.5", "click btnSelected 3");
        game.jumpOnBlock();
        game.jumpOnBlock();
        game.jumpOnBlock();
        Assert.Contains("dialog dlgRate", game.run("wait 0.5", "show"));
        Assert.Equal("1", game.saved("missionPass"));
        Assert.Equal("1", game.saved("roleCollect5"));

        // Clicking rate prints the store link, and two seconds later the dojo page is back with
        // stagePass1 counting all 3 passes.
        Assert.Contains("open url: market://details?id=com.example.blocks", game.run("click btnRate"));
        Assert.Contains("title/dojo", game.run("wait 2", "show"));
        Assert.Equal("3", game.saved("stagePass1"));
    }

    // Spawning stopped while the first block and the flyer wait to appear picks both up again.
    [Fact]
    public void StoppedSpawnContinuesWithTheQueuedBlockAndFlyer()
    {
        using Session game = new Session("stagePass1=1");
        game.run("click btnMission", "wait 0.5", "click btnSelected 2", "wait 0.5");
        gameManager._scriptSpawn.stopSpawn();
        game.run("wait 2");
        gameManager._scriptSpawn.continueSpawn();
        string shown = game.run("wait 1.6", "show");
        Assert.Contains("block 1 (", shown);
        Assert.Contains("flyer (", shown);
    }

    [Fact]
    public void TapBesideTheBackButtonDoesNotJumpAndBackReturnsAtOnce()
    {
        using Session game = new Session();
        // A tap at 360, 1220, beside the back button, must leave the role standing rather than
        // start a jump.
        game.run("click btnMission", "wait 0.5", "click btnSelected 1", "tap 360 1220");
        Assert.Equal(E_ROLE_STATUS.ERS_STAND, gameManager._scriptRole._state);
        game.run("click btnBack");
        Assert.Equal(E_GAME_STATUS.EGS_CHOOSE_MISSION, gameManager._state);
        Assert.True(gameManager._canvas_DlgChooseMission.activeSelf);
    }
}
