/*
 * xUnit tests, run one at a time, that boot the scene through Host and check the loaded config,
 * the captured log and the download screen. Each boot clears Host.Log, so every log assertion sees
 * only the latest boot.
 */
using System;
using System.Text;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootReadsGameReplaceConfigInPlaceOfRuntimeConfig()
    {
        // The spaced " channel = 3" is trimmed, and "a=b" stays whole because only the first '='
        // splits a line.
        Host.Boot(Host.Config(3, true, "a=b"), 5);
        Assert.True(Runtimes.Channel == 3 && Runtimes.SkipLogic && Runtimes.Address == "a=b");
        Host.Boot(null, 5);
        // With the override deleted, runtime.config is read, and it is expected to give channel 1.
        Assert.Equal(1, Runtimes.Channel);
    }

    [Fact]
    public void MissingStreamingAssetGivesTheErrorAndNoBytes()
    {
        var data = new StreamingAssetsData();
        for (var routine = RuntimeUtil.GetStreamingAssets("missing", data); routine.MoveNext();) { }
        Assert.NotEmpty(data.error);
        Assert.Null(data.bytes);
    }

    [Fact]
    public void LanguageFallsBackToTheDefaultAndPicksItsColumn()
    {
        Runtimes.Initialize(Encoding.UTF8.GetBytes(Host.Config(1, false, "")));
        Languages.Initialize(Encoding.UTF8.GetBytes("hint=Retry;重试\nclose=Close"));
        RuntimeUtil.SetLanguage("zh");
        // An unlisted language is expected to fall back to the default en, whose column 0 holds
        // Retry.
        RuntimeUtil.SetLanguage("fr");
        RuntimeUtil.InitializeLanguage();
        Assert.Equal("Retry", Languages.Hint);
        RuntimeUtil.SetLanguage("zh");
        RuntimeUtil.InitializeLanguage();
        Assert.Equal("重试", Languages.Hint);
        // close has one column only, so zh's column 1 is expected to read empty.
        Assert.Equal("", Languages.Close);
    }

    [Fact]
    public void BootCallsThePluginByChannel()
    {
        Host.Boot(Host.Config(3, true, ""), 5);
        string log = Host.Log.ToString();
        Assert.Contains("InitUMAnalytics(YOUR_UMENG_APPKEY_Q360, 1, Q360", log);
        Assert.Contains("InitFlurryAnalytics(YOUR_FLURRY_APIKEY_CHANNEL_3", log);
        Assert.Equal("1.0", RuntimeUtil.VersionName);
        Assert.Equal("com.example.launcher", RuntimeUtil.PackageName);
        Host.Boot(Host.Config(1, true, ""), 5);
        Assert.Contains("GooglePlay", Host.Log.ToString());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Host.Boot(Host.Config(1, true, ""), 5);
        Application.platform = RuntimePlatform.Android;
        // On other platforms no plugin call is made, so no call line names the plugin class.
        Assert.DoesNotContain("Plugin", Host.Log.ToString());
    }
}

public class DownloadTests
{
    [Fact]
    public void FirstBootDownloadsTheLogicAndASecondOnlyStartsIt()
    {
        string prefix = Host.Unanswered();
        var server = GameServer.Start(prefix, AppContext.BaseDirectory + "GameLogic.dll");
        for (int boot = 0; boot < 2; boot++)
        {
            Assert.True(Host.Boot(Host.Config(1, false, prefix + "address"), 600));
            Assert.Contains("the game started", Host.Log.ToString());
            // The server logs each request, so the assembly GET must show up only on the first
            // boot.
            Assert.Equal(boot == 0, Host.Log.ToString().Contains("GET /GameLogic.dll"));
        }
        server.Stop();
    }

    [Fact]
    public void SkipLogicStartsWithoutAnyRequest() => Assert.True(Host.Boot(Host.Config(1, true, ""), 600));

    [Fact]
    public void FailedAddressRequestShowsTheHintAndStops()
    {
        // Nothing listens at this address, so the request fails and the game must not start.
        Assert.False(Host.Boot(Host.Config(1, false, Host.Unanswered()), 300));
        Assert.Equal(Languages.Hint, RuntimeUtil.DownloadObject.transform.FindChild("RootCamera/Label").GetComponent<UILabel>().text);
    }

    [Fact]
    public void SecondStartDownloadKeepsTheScreenWithOnlyTheNewReceiver()
    {
        RuntimeUtil.StartDownload<LogicDownload>(null, null);
        var screen = RuntimeUtil.DownloadObject;
        var second = RuntimeUtil.StartDownload<LogicDownload>(null, null);
        Assert.Same(screen, RuntimeUtil.DownloadObject);
        // Only the newer receiver is expected on the reused screen object.
        Assert.Equal(new Receiver[] { second }, screen.GetComponents<Receiver>());
        GameObject.Destroy(second);
    }
}
