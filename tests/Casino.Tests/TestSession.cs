using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's scenes against an in-process stand-in server on the given loopback ports, with
/// Globals.socketList[0] pointed at it until Dispose. Lobby() logs the test user in through the
/// Login screen and returns in the lobby.
/// </summary>
public sealed class TestSession : IDisposable
{
    public readonly GameServer.Server Server;
    readonly Globals.socketdetl saved = Globals.socketList[0];
    readonly bool serving;

    /// <summary>Starts the server (settings edited by <paramref name="edit"/>, if given) and opens the Login screen.</summary>
    public TestSession(int clientPort, int krdbPort, Action<GameServer.Settings> edit = null, bool serve = true)
    {
        Engine.Reset();
        Scenes.Register();
        Globals.socketList[0].server_port = clientPort;
        Globals.socketList[0].krdb_port = krdbPort;
        GameServer.Settings settings = GameServer.Settings.Load(Path.Combine(AppContext.BaseDirectory, "GameServer.settings"));
        edit?.Invoke(settings);
        Server = new GameServer.Server(settings, clientPort, krdbPort);
        serving = serve;
        if (serve)
            Server.Start();
        SceneManager.LoadScene("Login");
        Engine.Step();
    }

    public static TestSession Lobby(int clientPort, int krdbPort, string user = "demo", string password = "1234")
    {
        TestSession s = new TestSession(clientPort, krdbPort);
        s.LogIn(user, password);
        if (SceneManager.GetActiveScene().name != "CasinoMain")
            throw new InvalidOperationException("login did not reach the lobby: " + string.Join(" | ", Engine.Log));
        return s;
    }

    /// <summary>Types the user id and password, clicks Login and runs a few frames.</summary>
    public void LogIn(string user, string password)
    {
        Engine.Execute("type UserId " + user);
        Engine.Execute("type Password " + password);
        Engine.Execute("click Login");
        Engine.Advance(0.1f);
    }

    /// <summary>Steps frames until done() holds (replies from the server arrive on the real clock), at most five seconds.</summary>
    public static bool StepUntil(Func<bool> done)
    {
        for (var clock = System.Diagnostics.Stopwatch.StartNew(); clock.ElapsedMilliseconds < 5000; Thread.Sleep(5))
        {
            Engine.Step();
            if (done())
                return true;
        }
        return false;
    }

    /// <summary>Frames on the real clock until done() holds, so game time keeps pace with the server's draws.</summary>
    public static void RunUntil(Func<bool> done, int ms = 5000)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        double last = 0;
        while (!done() && clock.ElapsedMilliseconds < ms)
        {
            Thread.Sleep(10);
            Engine.Step((float)(clock.Elapsed.TotalSeconds - last));
            last = clock.Elapsed.TotalSeconds;
        }
    }

    public void Dispose()
    {
        Engine.Reset();
        if (serving)
            Server.Stop();
        Globals.socketList[0] = saved;
    }
}
