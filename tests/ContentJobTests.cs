/*
 * Drives the player with scripted commands (a scene name first, then frames, screen dumps, clicks,
 * touches, key presses and network toggles) and checks the printed output and the files left in
 * the PlayerRun's data folder, which player.File resolves into. Reusing one PlayerRun carries that
 * folder's state into its next Run, which the version-sync and retry tests depend on. The rule
 * tests call DeleteVideo and CountriesManager in-process in the shared engine collection, so they
 * run one at a time alongside the other engine tests.
 */
using UnityEngine;
using Xunit;

// J1, J14, J15, J16: content sync, ads banner, history and offline videos by country, through the player.
public class ContentJobTests
{
    [Fact]
    public void FirstRunCopiesThenSyncsNewerContentAndTheNextRunIsUpToDate()
    {
        var player = new PlayerRun();
        // Two frames, a screen dump taken while the sync is still running, then thirty frames for
        // the content download and the scene change; the version moves from the copied 1.0.0 to
        // the server's 1.0.1.
        player.Run("0", "frames 2", "screen", "frames 30");
        player.InOrder("Label: Initializing", "isCopyFile: True", "not up-to-date", "isCopyFile: False", "All Files Saved", "scene mymain");
        Assert.Equal("1.0.1", System.IO.File.ReadAllText(player.File("content_version.txt")));
        Assert.Contains("http://shop.example/new-offers", System.IO.File.ReadAllText(player.File("info.xml")));
        // Second Run on the same folder: the stored version now matches the server's, so the copy
        // step is not printed at all.
        string output = player.Run("0", "frames 20");
        player.InOrder("is up-to-date", "scene mymain");
        Assert.DoesNotContain("isCopyFile", output);
    }

    [Fact]
    public void OfflineGoesStraightOnAndAFailedSyncOffersSkipAndRetry()
    {
        var player = new PlayerRun();
        // Offline from frame zero, the bundled files are still copied and the scene still moves
        // on, but the app-version download is skipped and the version stays at the bundled 1.0.0.
        string output = player.Run("0", "offline", "frames 20");
        player.InOrder("isCopyFile: True", "All Files Saved", "scene mymain");
        Assert.DoesNotContain("Download Succeed: AndroidAppVersion.txt", output);
        Assert.Equal("1.0.0", System.IO.File.ReadAllText(player.File("content_version.txt")));
        // A separate folder with Platform set to WindowsEditor also reaches mymain after an
        // offline start.
        Assert.Contains("scene mymain", new PlayerRun { Platform = "WindowsEditor" }.Run("0", "offline", "frames 20"));
        // Going offline in the frames between the server's content version and the content downloads.
        player.Run("0", "frames 5", "offline", "frames 3", "screen", "online", "click RetryButton", "frames 10");
        // Expected order: the version check succeeds, the info.xml download then fails, the error
        // screen offers Skip and Retry, and Retry after going online downloads info.xml and ends
        // at 1.0.1.
        player.InOrder("not up-to-date", "info.xml Error", "Label: Connection Error", "Button: SkipButton", "Button: RetryButton", "Download Succeed: info.xml", "scene mymain");
        Assert.Equal("1.0.1", System.IO.File.ReadAllText(player.File("content_version.txt")));
    }

    [Fact]
    public void AdsBannerRotatesOpensTheShownTargetAndRetriesOffline()
    {
        var player = new PlayerRun();
        // The touch at 360,50 hits the banner: the first tap opens the company link, then 160
        // frames let all banners download and the rotation reach banner 2, so the second tap opens
        // ad2's target before banner 3 comes up.
        player.Run("adsbanner", "touch 360 50", "frames 160", "touch 360 50", "frames 150");
        player.InOrder("OpenURL http://company.example/", "Downloaded All", "Current Banner: 2 - Current Change Rate: 3",
            "AdsBanner 2 Tapped", "OpenURL http://shop.example/ad2", "Current Banner: 3");
        string output = player.Run("adsbanner", "offline", "frames 255", "online", "frames 260");
        // Exactly two Internet Not Reachable lines during the 255 offline frames show the
        // reachability check repeating while offline; once online, the downloads still complete.
        Assert.Equal(2, output.Split('\n').Count(l => l == "Internet Not Reachable"));
        Assert.Contains("Downloaded All", output);
    }

    [Fact]
    public void HistoryListsVideosWithShortLabelsDeletesARowAndGoesBack()
    {
        var player = new PlayerRun();
        System.IO.Directory.CreateDirectory(player.File("Video"));
        // Worked example: m01-kuala_lumpur_clip.mp4 is expected on screen as " kuala  lumpur ",
        // with the part up to the dash and the _clip.mp4 ending gone and the words padded with
        // spaces.
        System.IO.File.WriteAllText(player.File("Video/m01-kuala_lumpur_clip.mp4"), "x");
        System.IO.File.WriteAllText(player.File("Video/v01-city_tour_clip.mp4"), "x");
        // Delete is clicked once without fixing which row it hits, so the checks below read back
        // which file survived.
        string output = player.Run("history", "frames 1", "screen", "click Delete", "frames 1", "screen", "key escape");
        player.InOrder("Text: Content version 1.0.0", "Text:  city  tour ", "Text:  kuala  lumpur ", "scene mymain");
        string[] left = System.IO.Directory.GetFiles(player.File("Video"));
        Assert.Single(left);
        // The label expected to remain is derived from the name of the file that is left.
        string kept = left[0].Contains("kuala") ? " kuala  lumpur " : " city  tour ";
        // Only the output from the last Content version header onward, the second screen dump, is
        // checked for a single remaining row.
        string after = output.Substring(output.LastIndexOf("Text: Content version"));
        Assert.Single(after.Split('\n'), l => l.StartsWith("screen Text:  "));
        Assert.Contains("Text: " + kept, after);
        // Escape on the history screen returns to mymain instead of quitting.
        Assert.DoesNotContain("Quit", output);
        Assert.Contains("scene mymain", player.Run("history", "click Back"));
    }

    [Fact]
    public void OfflineVideosListCountriesAndSaveTheChosenCountrysFirstVideo()
    {
        var player = new PlayerRun();
        // Three countries are read; clicking THAI downloads Thailand's first video from the THA
        // folder and then returns to main.
        player.Run("main", "frames 3", "screen", "click THAI", "frames 5");
        player.InOrder("Countries Length: 3", "scene countries", "Button: ENGLISH", "Button: THAI", "Button: ENGLISH",
            "scene download", "http://content.example/All_Videos/videos/THA/t01-bangkok_clip.mp4", "scene main");
        string served = System.IO.Path.Combine(Repo.Root, "stubs/server/data/content.example/All_Videos/videos/THA/t01-bangkok_clip.mp4");
        // The saved video must match the served file byte for byte.
        Assert.Equal(System.IO.File.ReadAllBytes(served), System.IO.File.ReadAllBytes(player.File("Video/t01-bangkok_clip.mp4")));
        player.Run("main", "frames 3", "click ENGLISH", "offline", "frames 3");
        // Choosing ENGLISH and then going offline still passes through the download scene, reports
        // the host failure and returns to main.
        player.InOrder("scene download", "Could not resolve host", "scene main");
    }
}

// Rule tests: the history's video deletion and the countries' built-in list, called directly.
[Collection("engine")]
public class ContentRuleTests
{
    [Fact]
    public void DeletingVideoRemovesOnlyTheNamedVideo()
    {
        // Two videos sit in the engine's own video folder; only the one named in the DeletingVideo
        // call may be removed.
        string kept = FileManager.AppendPathString(FileManager.VideoFolderPath, "b-old_town_clip.mp4");
        string named = FileManager.AppendPathString(FileManager.VideoFolderPath, "a-city_tour_clip.mp4");
        System.IO.Directory.CreateDirectory(FileManager.VideoFolderPath);
        System.IO.File.WriteAllText(kept, "x");
        System.IO.File.WriteAllText(named, "x");
        new GameObject("DeleteVideo").AddComponent<DeleteVideo>();
        Host.RunFrames(1);
        DeleteVideo.DeletingVideo("a-city_tour_clip.mp4");
        Assert.False(System.IO.File.Exists(named));
        Assert.True(System.IO.File.Exists(kept));
    }

    [Fact]
    public void CountriesFallBackToTheBuiltInListWhenTheServerFails()
    {
        // Online is restored in finally, so a failing step cannot leave the shared engine offline
        // for later tests in the collection.
        Host.Online = false;
        try
        {
            new GameObject("Countries").AddComponent<CountriesManager>();
            Host.RunFrames(3);
        }
        finally
        {
            Host.Online = true;
        }
        // The built-in list holds two entries; each string joins the name, the alpha-3 code and
        // the button label.
        Assert.Equal(new[] { "Malaysia MYS ENGLISH", "Thailand THA THAI" },
            CountriesManager.Countries.Select(c => c.Name + " " + c.Alpha3CodeaName + " " + c.ButtonString));
        // The video JSON URL for Thailand is built from its code THA under video_updates.
        Assert.Equal("http://content.example/All_Videos/video_updates/THA/all_video.json", CountriesManager.Countries[1].VideoJsonURL);
    }
}
