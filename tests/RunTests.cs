using UnityEngine.UI;
using Xunit;

public class RunTests
{
    static string score()
    {
        return gameManager._canvas_DlgGame.GetComponent<dlgGame>()._textScore.text;
    }

    [Fact]
    public void RunLandsScoresLosesAndSavesTheBest()
    {
        using Session game = new Session("bestScore=2");
        game.run("click btnStartGame");
        Assert.Contains("sound: jump_up", game.jumpOnBlock());
        Assert.Contains("sound: break_record", game.jumpOnBlock() + game.run("wait 0.2"));
        Assert.Equal("3", score());

        string end = game.run("wait 3");
        Assert.Contains("sound: behit", end);
        Assert.False(gameManager.isGamePlay());
        Assert.Contains("text textBestScore: \"Best: 3\"", game.run("show"));
        Assert.Equal("3", game.saved("bestScore"));

        game.restart();
        Assert.Equal("Best: 3", gameManager._canvas_DlgLogin.GetComponent<dlgLogin>()._textBestScore.text);
    }

    // The first block has none below it, so it scores 1. The second, stopped in the middle, scores its
    // combo of 2 when the first stopped there too, and 1 when the role stopped the first off the middle
    // by landing on it while it still moved.
    [Theory]
    [InlineData(2.7f, "sound: combo2", "3")]
    [InlineData(4.3f, "sound: jump_down", "2")]
    public void PerfectLandingScoresItsComboAndAPlainOneScoresOne(float fNear, string sSound, string sScore)
    {
        using Session game = new Session();
        game.run("click btnStartGame");
        game.jumpOnBlock(fNear);
        Assert.Contains(sSound, game.jumpOnBlock());
        game.run("wait 1.5");
        Assert.Equal(sScore, score());
    }

    [Fact]
    public void BlockScoresOnceWhenTheRoleLandsOnItAgain()
    {
        using Session game = new Session();
        game.run("click btnStartGame");
        game.jumpOnBlock();
        gameManager._scriptSpawn.stopSpawn();
        gameManager._scriptSpawn.stopAllBlock();
        Assert.Contains("sound: jump_down", game.run("tap", "wait 1.5"));
        Assert.Equal(E_ROLE_STATUS.ERS_STAND, gameManager._scriptRole._state);
        Assert.Equal(1, gameManager._nScore);
    }
}
