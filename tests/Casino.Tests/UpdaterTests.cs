/*
 * Runs the Install scene against a local HttpListener that serves an in-memory zip, with the
 * process working directory moved into a scratch folder. The constructor builds the folders and
 * archive, starts the Serve thread on a free loopback port, then loads the scene. Tests steer the
 * server through two shared fields: missing turns every reply into a 404, and resetting release
 * stalls each reply after its first 1000 bytes. Each test polls the scene's text, slider and
 * button, or the file system, through StepUntil.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Casino.Tests;

/// <summary>The "Install" scene run from a scratch working folder against a local HTTP server.</summary>
[Collection("Engine")]
public class UpdaterTests : IDisposable
{
    /// <summary>
    /// A unique temp folder per test instance; the archive is unpacked here, the parent of the work
    /// directory.
    /// </summary>
    readonly string root = Path.Combine(Path.GetTempPath(), "casino-upd-" + Guid.NewGuid().ToString("N"));
    readonly string oldDirectory = Directory.GetCurrentDirectory();
    readonly HttpListener http = new HttpListener();
    readonly byte[] zip;
    /// <summary>
    /// Starts set, so replies are not paused unless a test calls Reset.
    /// </summary>
    readonly ManualResetEventSlim release = new ManualResetEventSlim(true);
    /// <summary>
    /// Volatile because the test thread writes it while the Serve thread reads it.
    /// </summary>
    volatile bool missing;

    public UpdaterTests()
    {
        Directory.CreateDirectory(Path.Combine(root, "work"));
        // The hand-off target: a script that leaves a mark where it was started.
        Directory.CreateDirectory(Path.Combine(root, "Casino"));
        // The script appends to ../started, which the tests look for directly under root.
        File.WriteAllText(Path.Combine(root, "Casino", "Casino.exe"), "#!/bin/sh\necho started >> ../started\n");
        File.SetUnixFileMode(Path.Combine(root, "Casino", "Casino.exe"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        Directory.SetCurrentDirectory(Path.Combine(root, "work"));
        using (var ms = new MemoryStream())
        {
            using (var archive = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                // Besides this directory entry, each of the three files holds 300000 characters,
                // so the download runs over several frames.
                archive.CreateEntry("data/");
                foreach (var name in new[] { "data/game.txt", "Install.exe", "UnityPlayer.dll" })
                    using (var w = new StreamWriter(archive.CreateEntry(name).Open())) w.Write(new string('x', 300000));
            }
            zip = ms.ToArray();
        }
        int port = FreePort();
        http.Prefixes.Add("http://127.0.0.1:" + port + "/");
        http.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        Engine.Reset();
        Scenes.Register();
        // The variable is set only around LoadScene, so it is in place while the scene loads and
        // cleared before the tests run.
        Environment.SetEnvironmentVariable("CASINO_UPDATE_URL", "http://127.0.0.1:" + port + "/Casino.zip");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Install");
        Environment.SetEnvironmentVariable("CASINO_UPDATE_URL", null);
    }

    static int FreePort()
    {
        // Port 0 lets the OS pick an unused port; the listener is stopped at once so HttpListener
        // can bind it.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    void Serve()
    {
        while (http.IsListening)
        {
            try
            {
                // Blocks until a request arrives; after http.Stop it throws, and the catch below
                // lets the loop test IsListening and end.
                var context = http.GetContext();
                if (missing)
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    continue;
                }
                // The full length is announced up front, so the client can compute progress while
                // the body is still arriving.
                context.Response.ContentLength64 = zip.Length;
                context.Response.OutputStream.Write(zip, 0, 1000);
                // While release is reset, the reply stalls here for up to three seconds; the bound
                // stops the thread from hanging if nothing ever sets it.
                release.Wait(3000);
                context.Response.OutputStream.Write(zip, 1000, zip.Length - 1000);
                context.Response.Close();
            }
            catch (Exception) { }
        }
    }

    string Message => GameObject.Find("DownloadMsg").GetComponent<Text>().text;

    /// <summary>
    /// Gives up after 15 seconds without failing; the asserts that follow report the miss.
    /// </summary>
    void StepUntil(Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 15) { Engine.Step(); Thread.Sleep(5); }
    }

    [Fact]
    public void DownloadReachesHundredPercentAndUnpacksAllButTheExcludedNames()
    {
        StepUntil(() => Message.StartsWith("Download Completed"));

        Assert.Equal(100, GameObject.Find("ProgressBar").GetComponent<Slider>().value);
        Assert.StartsWith("Download Completed. Update is in progress", Message);
        Assert.True(File.Exists(Path.Combine(root, "data", "game.txt")));
        Assert.False(File.Exists(Path.Combine(root, "Install.exe")));
        Assert.False(File.Exists(Path.Combine(root, "UnityPlayer.dll")));
        StepUntil(() => File.Exists(Path.Combine(root, "started")));
        Assert.True(File.Exists(Path.Combine(root, "started")));
    }

    [Fact]
    public void OkStartsTheGame()
    {
        Engine.Execute("click OK");
        StepUntil(() => File.Exists(Path.Combine(root, "started")));
        Assert.True(File.Exists(Path.Combine(root, "started")));
    }

    [Fact]
    public void CancelOffersTheReDownloadWhichFetchesAgain()
    {
        // Pauses the reply after its first 1000 bytes, so Cancel is clicked while the download is
        // still under way.
        release.Reset();
        StepUntil(() => GameObject.Find("ProgressText").GetComponent<Text>().text != "");
        Engine.Execute("click Cancel");
        StepUntil(() => Message == "Download Canceled Retry");
        Assert.Equal("Download Canceled Retry", Message);
        Assert.True(GameObject.Find("ReDownload").GetComponent<Button>().interactable);

        release.Set();
        Engine.Execute("click ReDownload");
        StepUntil(() => Message.StartsWith("Download Completed"));
        Assert.True(File.Exists(Path.Combine(root, "data", "game.txt")));
    }

    [Fact]
    public void FailedDownloadOffersTheReDownload()
    {
        missing = true;
        StepUntil(() => Message == "Download Canceled Retry");
        Assert.Equal("Download Canceled Retry", Message);
        Assert.True(GameObject.Find("ReDownload").GetComponent<Button>().interactable);
    }

    public void Dispose()
    {
        // Set before stopping the listener so a Serve thread waiting in Wait moves on at once.
        release.Set();
        Engine.Reset();
        http.Stop();
        // The working directory is restored before root is removed, because it lies inside root.
        Directory.SetCurrentDirectory(oldDirectory);
        try { Directory.Delete(root, true); } catch (IOException) { }
    }
}
