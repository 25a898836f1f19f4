/*
 * Plays the menu, information, loading and cache-tool scenes in the player and checks output
 * lines, opened URLs and the files left in the data folder. EngineRuleTests runs in-process: its
 * static constructor routes Host.Output into one StringBuilder, and Printed clears it, runs an
 * action and returns only what that action printed. The engine collection disables parallel runs,
 * so that buffer and the engine's static state (registered scenes, the platform variable, the
 * online flag) are used by one test at a time.
 */
using System.Text;
using UnityEngine;
using Xunit;

// J2, J17, J18: the main menu, information and loading screens and the cache tools, through the player.
public class MenuJobTests
{
    [Fact]
    public void MainMenuOpensScreensLogsOnceAndEscapeQuits()
    {
        var player = new PlayerRun();
        // Guide, back with Escape, then Scan; the menu is entered twice, yet its analytics line
        // must appear exactly once.
        string output = player.Run("mymain", "click Guide", "key escape", "click Scan");
        player.InOrder("scene guide", "scene mymain", "scene ver1");
        Assert.Single(output.Split('\n'), l => l == "GA screen Main Menu");
        // Escape on the menu itself quits.
        Assert.Contains("Quit", player.Run("mymain", "key escape"));
    }

    [Fact]
    public void TouchMenuButtonsOpenTheirTargets()
    {
        string output = new PlayerRun().Run("advertise", "tap Visit", "tap Email", "tap Start", "frames 2");
        Assert.Contains("OpenURL http://www.store.example\n", output);
        Assert.Contains("OpenURL mailto:helpdesk%40store.example?subject=Request%20for%20Quotation", output);
        // Start passes through the loading scene before ver1.
        Assert.Contains("scene loading\nscene ver1", output);
    }

    [Theory]
    [InlineData("contact", "click Email|click Back", "OpenURL mailto:marketing%40mail.example?subject=Enquires|scene mymain")]
    [InlineData("troubleshootscreen", "click Email|key escape", "OpenURL mailto:helpdesk%40support.example|scene mymain")]
    [InlineData("guide", "click Back", "scene mymain")]
    [InlineData("troubleshoot", "tap ContactUs|key escape|tap Troubleshoot|tap Back", "subject=Troubleshooting|scene advertise|scene troubleshoot|scene mymain")]
    [InlineData("loadingscreenui", "frames 2", "scene ver1")]
    [InlineData("loadingscreen", "frames 2", "scene ver1")]
    [InlineData("sharingscreen", "frames 2", "scene ver1")]
    [InlineData("noconnection", "offline|frames 3|screen|online|frames 2", "Label: No internet connection|scene loading|scene ver1")]
    [InlineData("drawtexture", "frames 1|screen", "screen Texture: splash")]
    public void InformationAndLoadingScreensLeadOn(string scene, string commands, string expected)
    {
        var player = new PlayerRun();
        // Each data row packs its commands and expected lines with '|', split here into separate
        // steps.
        player.Run(scene, commands.Split('|'));
        player.InOrder(expected.Split('|'));
    }

    [Fact]
    public void ClearCacheKeepsScreenshotShaderAndVideos()
    {
        var player = new PlayerRun();
        // One plain file plus the three kinds clearcache has to keep: fbscreenshot.png, shader and
        // anything under Video.
        foreach (string name in new[] { "a.txt", "fbscreenshot.png", "shader", "Video/v.mp4" })
        {
            // Parent folders are created first so Video/v.mp4 can be written.
            Directory.CreateDirectory(Path.GetDirectoryName(player.File(name)));
            System.IO.File.WriteAllText(player.File(name), "x");
        }
        player.Run("clearcache", "frames 2");
        Assert.False(System.IO.File.Exists(player.File("a.txt")));
        Assert.True(System.IO.File.Exists(player.File("fbscreenshot.png")));
        Assert.True(System.IO.File.Exists(player.File("shader")));
        Assert.True(System.IO.File.Exists(player.File("Video/v.mp4")));
    }

    [Fact]
    public void FileBrowserLogsEveryFileUnderTheDataPath()
    {
        string output = new PlayerRun().Run("filebrowser", "frames 1");
        // The bundled StreamingAssets info.xml has to be among the logged paths.
        Assert.Contains("File: " + Path.Combine(Repo.Root, "002_Vuforia", "StreamingAssets", "info.xml"), output);
    }
}

// Engine-level tests that share the engine's static state in this process: run one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}

[Collection("engine")]
public class EngineRuleTests
{
    static readonly StringBuilder printed = new StringBuilder();

    static EngineRuleTests()
    {
        // Set once for the class, before any test calls Printed.
        Host.Output = line => printed.AppendLine(line);
    }

    static string Printed(Action action)
    {
        printed.Clear();
        action();
        return printed.ToString();
    }

    [Fact]
    public void ScanShowsTheMenusLoadingOverlayWhichHidesItselfAfterTenSeconds()
    {
        Scenes.RegisterAll();
        Host.RegisterScene("ver1", 3, () => { });   // the AR scene's own run is the AR job tests'
        Host.LoadFirstScene("mymain");
        Host.RunFrames(1);
        Host.Click("Scan");
        // Right after Scan, the overlay is active and parented under Canvas.
        Assert.True(LoadingManager.LoadedObject.activeInHierarchy);
        Assert.Equal("Canvas", LoadingManager.LoadedObject.transform.parent.name);
        Host.RunFrames(1);
        LoadingManager.Show();
        // After Show, the overlay is still up after 450 frames and gone after 60 more, which
        // brackets its hide delay.
        Host.RunFrames(450);
        Assert.True(LoadingManager.IsShowing);
        Host.RunFrames(60);
        Assert.False(LoadingManager.IsShowing);
    }

    [Fact]
    public void LoadingScreenGoesOnToTheArSceneWithItsTexturesUnassigned()
    {
        Host.RegisterScene("ver1", 3, () => { });
        new GameObject("LoadingScreen").AddComponent<LoadingScreenUI>();
        // One frame is enough for LoadingScreenUI to move on to ver1.
        Assert.Contains("scene ver1", Printed(() => Host.RunFrames(1)));
    }

    [Theory]
    [InlineData("Android", "Android")]
    [InlineData("IPhonePlayer", "Ios Plugin Initializing")]
    [InlineData("LinuxPlayer", "")]
    public void NativePluginFollowsThePlatform(string platform, string expected)
    {
        // UNITY_PLATFORM selects the plugin, and clearing nativePlugin first makes Initialize
        // build one for this platform.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        NativePluginManager.nativePlugin = null;
        string output = Printed(() =>
        {
            NativePluginManager.Initialize();
            bool granted = NativePluginManager.nativePlugin.CallFunction<bool>(PluginName.REQUEST_CAMERA_PERMISSION);
            NativePluginManager.nativePlugin.CallFunction<bool>(PluginName.SHOW_MESSAGE, "hello");
            NativePluginManager.nativePlugin.CallFunction<bool>(PluginName.INSERT_EVENT_TO_CALENDAR, "event");
            Assert.Equal(platform == "Android", granted);
        });
        // The variable is cleared so it does not carry into later engine tests.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
        Assert.Contains(expected, output);
        // Only Android grants camera permission and prints all three native call names.
        Assert.Equal(platform == "Android", output.Contains("showMessage") && output.Contains("requestCameraPermission") && output.Contains("insertEventToCalendar"));
    }

    [Fact]
    public void IOManagerLoadLogsTheFolderUnderTheStoragePath()
    {
        new GameObject("IO").AddComponent<IOManager>();
        Host.RunFrames(1);
        // Loading the MYS folder logs persistentDataPath joined with /MYS.
        Assert.Contains(Application.persistentDataPath + "/MYS", Printed(() => IOManager.Load(IOManager.MYS_FolderName)));
    }

    [Fact]
    public void JsonIsDownloadedSavedAndParsed()
    {
        // SaveJson writes saved.json into the data folder, which the first download then reads
        // back by file URL.
        JSONManager.SaveJson("saved.json", "{\"hunts\": [ {\"name\": \"a b\"} ]}");
        string text = null;
        bool failed = false;
        MonoBehaviour runner = new GameObject("Json").AddComponent<JSONManager>();
        runner.StartCoroutine(JSONManager.StartDownloadJson("file://" + FileManager.AppendPathString(FileManager.DataFolderPath, "saved.json"), t => text = t, () => failed = true));
        // A missing file invokes the failure callback instead of the text callback.
        runner.StartCoroutine(JSONManager.StartDownloadJson("file:///no/such/file.json", t => text = "wrong", () => failed = true));
        Host.RunFrames(2);
        Assert.True(failed);
        // The parsed name "a b" becomes "a%20b" after CleanStringForUrl.
        Assert.Equal("a%20b", JSONManager.CleanStringForUrl(JSONManager.ParseJson(text)["hunts"][0]["name"].Value));
        // SaveJson must not leave its .temp file behind.
        Assert.False(System.IO.File.Exists(FileManager.AppendPathString(FileManager.DataFolderPath, "saved.json.temp")));
    }

    [Fact]
    public void FileManagerReadsFileUrlsAndRemovesFilesOnce()
    {
        string path = FileManager.AppendPathString(FileManager.DataFolderPath, "note.txt");
        System.IO.File.WriteAllText(path, "1.0.0");
        Assert.Equal("1.0.0", FileManager.LoadTxtFile("file://" + path));
        FileManager.RemoveFile(path);
        // Removing a file that is already gone must not throw, and LoadTxtFile then returns null.
        FileManager.RemoveFile(path);
        Assert.Null(FileManager.LoadTxtFile(path));
    }

    [Fact]
    public void PaginationMarksOnlyTheCurrentPageAndIgnoresPagesOutOfRange()
    {
        GameObject indicator = new GameObject("Dot");
        Host.RegisterPrefab("Dot", indicator);
        indicator.AddComponent<RectTransform>();
        indicator.AddComponent<UnityEngine.UI.Image>();
        Pagination pagination = new GameObject("Pages").AddComponent<Pagination>();
        pagination.PaginationIndigator = indicator;
        pagination.SelectedSprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        // Setup(3, 1) builds three dots with index 1 selected; SetCurrentPage(3) is past the last
        // index 2, so the middle dot stays selected.
        pagination.Setup(3, 1);
        pagination.SetCurrentPage(3);
        var images = pagination.GetComponentsInChildren<UnityEngine.UI.Image>();
        Assert.Equal(3, images.Length);
        Assert.Equal(new[] { false, true, false }, images.Select(i => i.sprite == pagination.SelectedSprite).ToArray());
        // After Setup(2, 0) and a frame, only two dots remain, so the earlier ones are cleared.
        pagination.Setup(2, 0);
        Host.RunFrames(1);
        Assert.Equal(2, pagination.GetComponentsInChildren<UnityEngine.UI.Image>().Length);
    }
}
