/*
 * Drives the login menu through Play, which restarts the game with console output captured; each
 * test types commands and then checks the printed text and the menu's current tab. Tab 4 is where
 * a fresh start ends up once the accounts arrive, and tab 3 is where a good login leads.
 */
using UnityEngine;
using Xunit;

public class AccountTests
{
    static menuTabManager Menu() => Object.FindObjectOfType<menuTabManager>();

    [Fact]
    public void StartFetchesTheAccountsPrintsThemAndShowsTheLoginTab()
    {
        Play.Start();
        string printed = Play.Run("wait 3");
        // Split gives one more piece than there are matches, so subtracting one counts how often
        // the list line and the first name appear together; exactly two are expected within the
        // three frames.
        Assert.Equal(2, printed.Split("Name:alice;Name:bob\nalice\n").Length - 1);
        Assert.Equal(4, Menu().currentTab);
    }

    [Fact]
    public void RightPasswordLogsInAndShowsTheConnectingTab()
    {
        Play.Start();
        Play.Run("wait 3", "set user alice", "set pass wonderland");
        // Run returns only what was printed after it began, so this message comes from the click
        // and not from the earlier waits.
        Assert.Contains("correctPassword!", Play.Run("click Acceptbutton", "wait 3"));
        Assert.Equal(3, Menu().currentTab);
    }

    [Fact]
    public void UnknownUserWrongPasswordAndEmptyNameStayOnTheLoginTab()
    {
        Play.Start();
        Play.Run("wait 3", "set user carol", "set pass wonderland");
        Assert.Contains("NOT FOUND!", Play.Run("click Acceptbutton", "wait 3"));
        Play.Run("set user alice", "set pass builder");
        Assert.Contains("incorrectPassword!", Play.Run("click Acceptbutton", "wait 3"));
        Play.Run("set user", "set pass wonderland");
        // An empty user name prints nothing at all in the three frames after the click.
        Assert.Equal("", Play.Run("click Acceptbutton", "wait 3"));
        Assert.Equal(4, Menu().currentTab);
    }
}
