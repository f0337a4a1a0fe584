/*
 * Checks the login scene and the lobby against the in-process server: a normal login, a wrong
 * password, no server, another version, a forced password change, the category buttons and logout.
 * Lobby gives a session already logged in, while new TestSession with LogIn leaves the outcome to
 * the test.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class LoginLobbyTests
{
    static string Scene => SceneManager.GetActiveScene().name;
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static string Message() => GameObject.Find("MsgBox(Clone)").GetComponent<MsgBoxScript>().messageText.text;
    static string[] Labels(string parent) => GameObject.Find(parent).GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

    [Fact]
    public void LoginOpensLobbyWithCategoriesBalanceMachineAndServerTime()
    {
        using var s = TestSession.Lobby(29901, 29902);
        // One frame is stepped so the category list is built before its labels are read.
        Engine.Step();
        Assert.Equal(new[] { "Roulette", "Andar Bahar", "Keno", "Wheel Roulette" }, Labels("PanelList"));
        Assert.Equal("5000.00", Shown("Balance"));
        Assert.Equal("1001", Shown("MachineId"));
        // The clock is shown with two spaces between date and time and must be within 60 s of the
        // local clock.
        DateTime serverTime = DateTime.ParseExact(Shown("ServerTime"), "dd-MM-yyyy  HH:mm:ss", CultureInfo.InvariantCulture);
        Assert.InRange((serverTime - DateTime.Now).TotalSeconds, -60, 60);
    }

    [Fact]
    public void WrongPasswordShowsInvalidLoginUntilOk()
    {
        using var s = new TestSession(29903, 29904);
        s.LogIn("demo", "9999");
        Assert.Equal("Login", Scene);
        Assert.Equal("Invalid Login ", Message());
        // OK closes the box, which is gone only after a frame.
        Engine.Execute("click OK");
        Engine.Step();
        Assert.Null(GameObject.Find("MsgBox(Clone)"));
    }

    [Fact]
    public void StoppedServerShowsConnectionFailed()
    {
        // With serve: false nothing answers on the ports, so the login reports a failed
        // connection.
        using var s = new TestSession(29905, 29906, serve: false);
        s.LogIn("demo", "1234");
        Assert.Equal("Login", Scene);
        Assert.Equal("Connection Failed...", Message());
    }

    [Fact]
    public void OtherServerVersionShowsUpdateMessage()
    {
        // A major version of 17 on the server makes the client announce an update instead of
        // logging in.
        using var s = new TestSession(29907, 29908, settings => settings.MajorVer = 17);
        s.LogIn("demo", "1234");
        Assert.Equal("Login", Scene);
        Assert.Equal("New Updates Founds... Update Starts Shortly... Please Wait...", Message());
    }

    [Fact]
    public void PasswordToChangeIsSentBeforeLobby()
    {
        using var s = new TestSession(29909, 29910);
        // This account must change its password, so the panel appears before the lobby; the change
        // clears changePasswd.
        s.LogIn("newuser", "1111");
        Assert.Equal("Login", Scene);
        Assert.NotNull(GameObject.Find("ChangePasswordPanel"));
        Engine.Execute("type NewPassword 2222");
        Engine.Execute("click ChangePassword");
        Assert.True(TestSession.StepUntil(() => Scene == "CasinoMain"));
        Assert.False(Globals.changePasswd);
    }

    [Fact]
    public void CategoryShowsItsGameButtons()
    {
        using var s = TestSession.Lobby(29911, 29912);
        Engine.Step();
        Engine.Execute("click Roulette");
        // The Roulette category lists the timer game before the spin game.
        Assert.Equal(new[] { "khiladiRouletteTimer", "khiladiRouletteSpin" }, Labels("GamesMain"));
    }

    [Fact]
    public void LogoutLeaves()
    {
        using var s = TestSession.Lobby(29917, 29918);
        Engine.Step();
        // Logout is reached through the user id menu.
        Engine.Execute("click UserIdLogout");
        Engine.Execute("click Logout");
        Assert.False(Globals.isLoggedIn);
    }
}
