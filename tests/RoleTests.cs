/*
 * Checks roles through Session: how the chooser lists owned, chosen and locked roles with their
 * unlock conditions, what choosing a role changes and saves, a jump count unlocking a role with a
 * tip dot, and the login streak in the saved file.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoleTests
{
    static string eyes()
    {
        return gameManager._scriptRole._objEyes.GetComponent<SpriteRenderer>().sprite.name;
    }

    [Fact]
    public void ChooserShowsLockedRolesAndChoosesAnOwnedOne()
    {
        using Session game = new Session("roleCollect2=1");
        string chooser = game.run("click btnCharacter", "wait 0.1", "show");
        Assert.Equal(E_GAME_STATUS.EGS_CHOOSE_ROLE, gameManager._state);
        // With roleCollect2 saved and no role, monkey has the focus sprite, rabbit can be clicked,
        // and frog is disabled at half alpha.
        Assert.Contains("button btnRole sprite UI/ChooseRole/focus\n    image imgRole sprite role/monkey/icon\n  button btnRole\n    image imgRole sprite role/rabbit/icon\n"
            + "  button btnRole (disabled) alpha 0.50\n    image imgRole sprite role/frog/icon alpha 0.50\n  button btnDetail\n", chooser);

        Assert.Contains("image imgDetail\n    text textCondition: \"Login\"\n    text textConditionValue: \"3 day\"\n    button btnOK\n",
            game.run("click btnDetail 2", "show"));
        Assert.Contains("text textConditionValue: \"Dojo\"", game.run("click btnOK", "click btnDetail 3", "show"));

        // Choosing rabbit moves the focus to it, swaps the eyes and stand sprites, saves role 2,
        // and changes the background 0.1 s later.
        game.run("click btnRole 2");
        Assert.Equal("role/rabbit/eyes", eyes());
        string chosen = game.run("show");
        Assert.Contains("button btnRole sprite UI/ChooseRole/role_cell\n    image imgRole sprite role/monkey/icon\n  button btnRole sprite UI/ChooseRole/focus\n",
            chosen);
        Assert.Contains("sprite role/rabbit/stand, eyes role/rabbit/eyes", chosen);
        Assert.Contains("background scene/scene2/background", game.run("wait 0.1", "show"));
        Assert.Equal("2", game.saved("role"));

        game.run("click btnRole 2");
        Assert.False(gameManager._canvas_DlgChooseRole.activeSelf);
        Assert.Contains("ad: interstitial", game.run("click btnCharacter", "click btnBack"));

        game.restart();
        Assert.Equal("role/rabbit/eyes", eyes());
    }

    [Fact]
    public void JumpCountUnlocksItsRoleAndShowsTheTipDot()
    {
        using Session game = new Session("jumpCount=4");
        game.run("click btnStartGame", "tap");
        // The fifth jump saves jumpCount 5 and roleCollect3, and the tip dot stays until the
        // chooser is opened.
        Assert.Equal("5", game.saved("jumpCount"));
        Assert.Equal("1", game.saved("roleCollect3"));
        Assert.Contains("image imgDot", game.run("wait 6", "show"));
        Assert.DoesNotContain("image imgDot", game.run("click btnCharacter", "show"));

        game.restart();
        Assert.Contains("  button btnRole\n    image imgRole sprite role/frog/icon\n", game.run("click btnCharacter", "show"));
    }

    // A start on the day after the last login raises the streak, a start days later restarts it, and a
    // start on the same day leaves it.
    [Theory]
    [InlineData(1, "3")]
    [InlineData(3, "1")]
    [InlineData(0, "2")]
    public void LoginStreakFollowsTheDaysSinceTheLastLogin(int nDaysAgo, string sStreak)
    {
        using Session game = new Session("continueLogin=2", "lastLogin=" + (Session._nToday - nDaysAgo));
        // _nToday counts days since 1970, so with continueLogin=2 a lastLogin one day back gives
        // 3, three days back gives 1, and today keeps 2.
        Assert.Equal(sStreak, game.saved("continueLogin"));
        Assert.Equal(Session._nToday.ToString(), game.saved("lastLogin"));
    }
}
