/*
 * Checks the menu through Session: the saved best score it shows, the sound button switching off
 * and staying off after a restart, and the analytics lines for pause, resume and quit.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static string soundSprite()
    {
        return gameManager._canvas_DlgLogin.GetComponent<dlgLogin>()._btnSound.GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void MenuShowsTheSavedBestAndTheSoundSettingStaysOff()
    {
        using Session game = new Session("bestScore=7");
        Assert.Contains("text textBestScore: \"Best: 7\"", game.run("show"));
        Assert.Equal("UI/Common/yinxiao-kai", soundSprite());

        game.run("click btnSound");
        Assert.Equal("UI/Common/yinxiao-guan", soundSprite());
        Assert.DoesNotContain("sound:", game.run("click btnStartGame", "wait 1"));

        game.restart();
        Assert.Equal("UI/Common/yinxiao-guan", soundSprite());
        Assert.Equal("0", game.saved("sound"));
    }

    [Fact]
    public void PauseResumeAndQuitReachTheAnalytics()
    {
        using Session game = new Session();
        // Empty lines are dropped and the rest trimmed, so these three commands must print exactly
        // these lines, in this order.
        Assert.Equal(new[] { "analytics: pause", "analytics: resume", "analytics: kill" },
            game.run("pause", "resume", "quit").Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
    }
}
