/*
 * End-to-end tests of the AR scene, run through the player on content that scene 0 synced from the
 * server, and rule tests that call the scene's classes directly inside this process. The
 * end-to-end tests drive the player with a script of commands. Each test then checks the printed
 * lines, and the files left in the data folder, against the order the scene must follow. The rule
 * tests build small object trees, run engine frames through Host, and read the results. Because
 * they share static state, such as the loaded XML, the hunt games and the main camera, they sit in
 * one collection.
 */
using System.Xml;
using UnityEngine;
using Vuforia;
using Xunit;
using Object = UnityEngine.Object;

// J3-J9, J13: the AR scene, through the player, on the content that scene 0 synced from the server.
public class ArJobTests
{
    // Scene 0 run once against the server; each test copies its data folder.
    static readonly Lazy<string> synced = new Lazy<string>(() =>
    {
        // The Lazy runs scene 0 once for the whole test process, however many tests ask for it.
        // Two hundred frames give the sync time to finish before the run moves on to the main
        // scene.
        var start = new PlayerRun();
        start.Run("start", "frames 200");
        start.After("scene mymain");
        return start.DataFolder;
    });

    /// <summary>
    /// Each test gets its own player and a copy of the synced files, so any edits it makes cannot
    /// leak into other tests. Directory.GetFiles copies only top-level files, so subfolders start
    /// out empty.
    /// </summary>
    static PlayerRun Synced()
    {
        var player = new PlayerRun();
        foreach (string file in Directory.GetFiles(synced.Value))
        {
            System.IO.File.Copy(file, player.File(Path.GetFileName(file)));
        }
        return player;
    }

    [Fact]
    public void SetUpLoadsBothDataSetsAndActivatesTheFirst()
    {
        var player = Synced();
        string dataSet = player.File("travelar01.xml");
        // Adds an ImageTarget that has no content entry. DataSet.Load binds it to a new "New Game
        // Object", so finding it runs the scene's handlers on a target with nothing to show.
        System.IO.File.WriteAllText(dataSet, System.IO.File.ReadAllText(dataSet).Replace("</Tracking>", "<ImageTarget name=\"unlisted\" size=\"1 1\"/></Tracking>"));
        player.Run("ver1", "frames 2", "found unlisted", "found brochure_video");
        // The expected order includes a logged NullReferenceException for the unlisted target;
        // OnTrackerUpdate catches handler exceptions and logs them. A target that is not in an
        // active data set is reported by the camera instead.
        player.InOrder("Unity player AndroidUnityPlayer", "Setting BehaviourComponentFactory", "travelar01.xml", "travelar02.xml", "Data set active travelar01.xml", "Initialized",
            "Trackable unlisted found", "Exception: NullReferenceException", "Camera: target brochure_video not in an active data set");
        // A player that has no synced data cannot initialize, and it says so.
        Assert.Contains("Not Yet Initialized\nFirstInit Failed", new PlayerRun().Run("ver1", "frames 2"));

        // A malformed number fails the first run; the retry goes on without loading the data sets again.
        var broken = Synced();
        string content = broken.File("info.xml");
        // Turns one number in the content XML into "x", so parsing fails on the first run.
        System.IO.File.WriteAllText(content, System.IO.File.ReadAllText(content).Replace("<localposition>0,0.01,0", "<localposition>0,x,0"));
        string output = broken.Run("ver1", "frames 3");
        broken.InOrder("FirstInit Failed: The input string 'x'", "Initialized");
        // Exactly one load line for travelar01.xml shows that the retry reused the data sets
        // loaded by the failed run.
        Assert.Single(output.Split('\n'), l => l.StartsWith("Succeed load data set") && l.EndsWith("travelar01.xml"));

        // The XML's numbers read the same on a phone whose locale writes decimals with a comma.
        var french = Synced();
        // The French locale writes 0.01 as "0,01", so this test only passes if the XML numbers are
        // parsed independently of the culture.
        french.Settings["LC_ALL"] = "fr_FR.UTF-8";
        Assert.DoesNotContain("FirstInit Failed", french.Run("ver1", "frames 2"));
        french.InOrder("Data set active travelar01.xml", "Initialized");
    }

    [Fact]
    public void VideoTargetDownloadsOncePlaysPausesAndItsIconsOpenTheirLinks()
    {
        var player = Synced();
        // The first find happens offline, so no download may start. Back online, the target is
        // lost and found several times, but the video must still be downloaded only once. Before
        // each icon tap the target is lost and found again so that the icons show.
        player.Run("ver1", "offline", "frames 1", "found city_video", "frames 3", "lost city_video", "online",
            "found city_video", "screen", "frames 5", "lost city_video", "frames 2", "found city_video", "frames 3",
            "tap city_video/Web", "lost city_video", "found city_video", "tap city_video/Email",
            "lost city_video", "found city_video", "tap city_video/Phone",
            "lost city_video", "found city_video", "tap city_video/Map",
            "lost city_video", "found city_video", "tap city_video/Facebook");
        // The stub player prints "at 0.00" when playback starts from the beginning. After each
        // OpenURL the camera stops, and the Facebook icon switches scenes.
        player.InOrder("Trackable city_video found", "Trackable city_video lost", "Trackable city_video found",
            "Downloading video: http://content.example/videos/v01-city_tour_clip.mp4", "screen Label: 0%", "Video play v01-city_tour_clip.mp4 at 0.00",
            "Video pause v01-city_tour_clip.mp4", "Video unload", "Video play v01-city_tour_clip.mp4",
            "OpenURL http://www.site.example/city\nCamera stop", "OpenURL mailto:info@site.example\nCamera stop",
            "OpenURL tel:0123456789\nCamera stop", "OpenURL http://maps.google.com/maps?q=Old+Town+Square\nCamera stop",
            "scene FacebookTestScene");
        Assert.Single(player.Output.Split('\n'), l => l.StartsWith("Downloading video"));
        Assert.True(System.IO.File.Exists(player.File("Video/v01-city_tour_clip.mp4")));
        // The Facebook icon stores the screenshot's path in the player prefs, with the path
        // URL-escaped.
        Assert.Contains("PhotoPath=" + Uri.EscapeDataString(player.File("fbscreenshot.png")), System.IO.File.ReadAllText(player.File("PlayerPrefs.txt")));
    }

    [Fact]
    public void ModelPlaysItsAudioPinsOpenTheirUrlAndLinkTargetsOpenTheirs()
    {
        var player = Synced();
        // Pin02 is tapped after the model is lost. The shop link target opens its URL as soon as
        // it is found, without any tap.
        player.Run("ver1", "frames 2", "found museum_model", "frames 2", "tap Pin01", "lost museum_model", "tap Pin02", "found shop_link");
        player.InOrder("AudioSource Play Model01", "Trackable museum_model found", "OpenURL http://maps.google.com/maps?q=City+Museum",
            "AudioSource Stop Model01", "Trackable museum_model lost", "OpenURL http://shop.example/new-offers");
        // Only the model's own pin URL may open, never the map entry of the city video.
        Assert.DoesNotContain("Old+Town+Square", player.Output);
    }

    [Fact]
    public void ControlsToggleTorchLockFocusAndGoBack()
    {
        var player = Synced();
        // Flash is clicked twice, so the torch goes on and then off. Lock is clicked three times,
        // and pause then resume runs the tracker stop that the stub logs. The two touches 0.7 s
        // apart come before a quick double touch.
        player.Run("ver1", "frames 2", "click Flash", "click Flash", "found city_video", "frames 5", "screen",
            "click Lock", "click Lock", "click Lock", "pause", "resume",
            "touch 360 900", "wait 0.7", "touch 360 900", "touch 360 900", "click Back");
        // The expected lines show that pausing stops the object tracker (which loses every
        // target), and that resuming starts the camera again.
        player.InOrder("Camera focus CONTINUOUSAUTO", "Torch on", "Torch off", "screen UIButton: Lock",
            "Camera stop\nCamera start\nCamera stop", "Object tracker stop\nCamera start",
            "Camera focus TRIGGERAUTO", "Camera focus CONTINUOUSAUTO", "scene mymain");
    }

    [Fact]
    public void InteractiveVideoPlaysAndItsPublisherButtonsOpenTheirLinks()
    {
        var player = Synced();
        // A hundred frames let the intro run until it ends and the next segment starts, before the
        // target is lost.
        player.Run("ver1", "frames 2", "found interactive_video", "frames 5", "tap Call", "tap OpenURL", "tap ShareEmail", "tap Location",
            "frames 100", "lost interactive_video", "frames 2");
        // When the intro ends, playback moves to the menu segment, which means a seek to its start
        // at 2.00. Losing the target pauses the video and then unloads it.
        player.InOrder("Trackable interactive_video found", "Video play v02-brochure_intro_clip.mp4 at 0.00",
            "OpenURL tel:+15550100000", "OpenURL http://www.shop.example", "OpenURL mailto:info%40shop.example",
            "OpenURL http://maps.google.com/maps?q=3.00000,101.00000", "EvvatoDebug: next video ID menu",
            "Video seek v02-brochure_intro_clip.mp4 to 2.00", "Video pause v02-brochure_intro_clip.mp4", "Video unload");
    }

    [Fact]
    public void SampleHandlersFollowTheirTargets()
    {
        var player = Synced();
        // Each sample target is found, lost and found again, so every handler gets both changes.
        player.Run("ver1", "frames 2", "found wireframe_target", "found mask_target", "lost wireframe_target", "lost mask_target",
            "found wireframe_target", "found mask_target", "screen");
        // Losing a target switches its renderer off, and the next find switches it back on. The
        // masked cube's screen dump must show the DepthMask material.
        player.InOrder("Setting BehaviourComponentFactory", "Trackable wireframe_target found", "Trackable mask_target found",
            "Renderer off WireframeCube", "Trackable wireframe_target lost", "Renderer off MaskedCube", "Trackable mask_target lost",
            "Renderer on WireframeCube", "Trackable wireframe_target found", "Renderer on MaskedCube", "Trackable mask_target found",
            "screen Renderer: MaskedCube DepthMask");
        Assert.DoesNotContain("Exception", player.Output);
    }

    [Fact]
    public void HuntsScannedInSequenceAreKeptAcrossRunsAndTheLastShowsTheVoucherButton()
    {
        var player = Synced();
        // Scanning Marker02 first breaks the sequence, so the wrong-hunt clip plays. Marker01 then
        // plays its own clip and is saved as done.
        player.Run("ver1", "frames 2", "found Marker02", "frames 4", "lost Marker02", "found Marker01", "frames 4");
        player.InOrder("Video play h00-hunt_wrong_clip.mp4", "Video play h01-hunt_first_clip.mp4");
        // The game stays incomplete in playerdata.json, with only Marker01 marked done.
        Assert.Contains("\"is_completed\":\"False\",\"hunts\":[{\"name\":\"Marker01\",\"is_completed\":\"True\"},{\"name\":\"Marker02\",\"is_completed\":\"False\"}",
            System.IO.File.ReadAllText(player.File("playerdata.json")));

        // The second run starts from the saved progress. Marker03 is scanned too early, and its
        // voucher tap must not lead anywhere yet. Marker02 and then Marker03 complete the game,
        // and the second voucher tap opens the login scene.
        player.Run("ver1", "frames 2", "found Marker03", "frames 4", "tap Marker03/ViewVoucher", "lost Marker03",
            "found Marker02", "frames 4", "lost Marker02", "found Marker03", "frames 4", "tap Marker03/ViewVoucher");
        player.InOrder("Video play h00-hunt_wrong_clip.mp4", "Video play h02-hunt_second_clip.mp4", "Video play h03-hunt_final_clip.mp4", "scene FbLogin");
        // FbLogin appears only once, so the early voucher tap did nothing.
        Assert.Single(player.Output.Split('\n'), l => l == "scene FbLogin");
        Assert.StartsWith("{\"hunt_games\":[{\"id\":\"1\",\"is_completed\":\"True\"", System.IO.File.ReadAllText(player.File("playerdata.json")));

        // A game not by sequence takes its last hunt first, and is not complete until every hunt is.
        var anyOrder = Synced();
        string games = anyOrder.File("huntgames.json");
        // Setting by_sequence to false lets a hunt be scanned in any order.
        System.IO.File.WriteAllText(games, System.IO.File.ReadAllText(games).Replace("\"by_sequence\":true", "\"by_sequence\":false"));
        anyOrder.Run("ver1", "frames 2", "found Marker03", "frames 4");
        anyOrder.InOrder("Video play h03-hunt_final_clip.mp4");
        // Scanning only the last hunt plays its clip, but it does not complete the game.
        Assert.StartsWith("{\"hunt_games\":[{\"id\":\"1\",\"is_completed\":\"False\"", System.IO.File.ReadAllText(anyOrder.File("playerdata.json")));
    }

    [Fact]
    public void PhotoIsCapturedSavedToTheGalleryOrCancelled()
    {
        var player = Synced();
        // The first photo is saved and the dialog closed with OK. The second photo is cancelled,
        // and Escape leaves the scene.
        player.Run("ver1", "frames 2", "tap PhotoButton", "frames 2", "screen", "click Save to Gallery", "frames 2", "screen", "click OK",
            "tap PhotoButton", "frames 2", "click Cancel", "key escape");
        player.InOrder("screen Label: Photo Captured", "screen Button: Save to Gallery", "Gallery saved", "screen Label: Photo Saved", "scene mymain");
        // The first photo saved to the gallery gets the number 1.
        Assert.True(System.IO.File.Exists(player.File("Gallery/Evvato/Evvato_1.png")));
        // After the cancel and the exit, no shared screenshot is left behind.
        Assert.False(System.IO.File.Exists(player.File("fbscreenshot.png")));
    }
}

// Rule tests of the AR scene's classes, called directly in this process.
[Collection("engine")]
public class ArRuleTests
{
    [Fact]
    public void GetInfoXmlReadsEveryTagOfItsTarget()
    {
        // GetInfoXml reads the content from this static document, so each test sets it before
        // running.
        LoadSwapDb.xmlread = new XmlDocument();
        // The target has one tag of every type in a chosen order. An empty IconUrl, a flag-only
        // tag and an unknown type each test how the reader handles a case with nothing to read.
        LoadSwapDb.xmlread.LoadXml("<resources><resource><target name='rule_all'>"
            + "<tagName type='Email'><Str>a@b.example</Str><IconUrl>icon_email</IconUrl></tagName>"
            + "<tagName type='Web'><Str>http://w.example</Str><IconUrl></IconUrl></tagName>"
            + "<tagName type='Phone'><Str>1</Str></tagName><tagName type='Pdf'><Str>http://p.example</Str></tagName>"
            + "<tagName type='Extra'><Str>http://x.example</Str></tagName><tagName type='Map'><Str>Here</Str></tagName>"
            + "<tagName type='Facebook'><Str>shot.png</Str></tagName><tagName type='IsHuntContent'/><tagName type='Unknown'/>"
            + "<tagName type='Video'><Url>http://v.example/a.mp4</Url><InvalidUrl>http://v.example/b.mp4</InvalidUrl>"
            + "<localposition>0,1,2</localposition><localscale>1,1,0.5</localscale><localrotation>0,180,0</localrotation></tagName>"
            + "<tagName type='ViewVoucher'/><tagName type='3DObject'><name>M</name><localposition>1,2,3</localposition>"
            + "<localscale>2,2,2</localscale><localrotation>0,90,0</localrotation></tagName>"
            + "<tagName type='OpenLink'><Url>http://l.example</Url></tagName></target></resource></resources>");
        GameObject target = new GameObject("rule_all");
        // The reader matches content by the TrackableName of the ImageTargetBehaviour, not by the
        // GameObject's name.
        target.AddComponent<ImageTargetBehaviour>().TrackableName = "rule_all";
        target.AddComponent<GetInfoXml>().run();

        GetInfoXml.information info = GetInfoXml.getinfo("rule_all");
        // Seven tags become buttons, in document order. The flag tags, the video, the model, the
        // link and the unknown type add no buttons.
        Assert.Equal(new[] { "Email", "Web", "Phone", "Pdf", "Extra", "Map", "Facebook" }, info.Buttons.Select(b => b.btnname));
        Assert.Equal(new[] { "a@b.example", "http://w.example", "1", "http://p.example", "http://x.example", "Here", "shot.png" }, info.Buttons.Select(b => b.str));
        Assert.Equal("icon_email", info.Buttons[0].IconPath);
        // An empty IconUrl gives a null icon path, not an empty string.
        Assert.Null(info.Buttons[1].IconPath);
        Assert.True(info.IsHuntContent && info.IsViewVoucher);
        // The video's numbers stay as the raw comma-separated strings from the XML.
        Assert.Equal(new[] { "http://v.example/a.mp4", "http://v.example/b.mp4", "0,1,2", "1,1,0.5", "0,180,0" },
            new[] { info.video.Path, info.video.InvalidUrl, info.video.localposition, info.video.localscale, info.video.localrotation });
        Assert.Equal(new[] { "M", "1,2,3", "2,2,2", "0,90,0" },
            new[] { info.modelObject.name, info.modelObject.localposition, info.modelObject.localscale, info.modelObject.localrotation });
        Assert.Equal("http://l.example", info.URL);
        // A name that has no target in the XML gives info whose Buttons is null.
        Assert.Null(GetInfoXml.getinfo("rule_none").Buttons);
        Object.Destroy(target);
    }

    /// <summary>
    /// The rows are centred on x = 0, with the icons 5 apart when there are two and 2 apart when
    /// there are five. Five icons sit further out in z, at 2.3 instead of 1.55, and have a smaller
    /// scale.
    /// </summary>
    [Theory]
    [InlineData(1, "0", 1.55f, -0.25f)]
    [InlineData(2, "2.5,-2.5", 1.55f, -0.25f)]
    [InlineData(5, "4,2,0,-2,-4", 2.3f, -0.1f)]   // laid from one slot right, then moved back in
    public void RepositionBtnLaysIconsInARowUnderTheVideo(int icons, string xs, float z, float scale)
    {
        GameObject target = new GameObject("rule_icons");
        GameObject video = new GameObject("rule_video");
        video.transform.SetParent(target.transform);
        video.AddComponent<VideoPlaybackBehaviour>();
        // The video sits just above the target and is flattened to 0.56 in z; the icon row is laid
        // relative to this.
        video.transform.localPosition = new Vector3(0, 0.01f, 0);
        video.transform.localScale = new Vector3(1, 1, 0.56f);
        for (int i = 0; i < icons; i++)
        {
            GameObject icon = new GameObject("rule_icon");
            icon.transform.SetParent(target.transform);
            icon.AddComponent<SelectIcon>();
        }
        target.AddComponent<RepositionBtn>().run();

        SelectIcon[] placed = target.GetComponentsInChildren<SelectIcon>();
        // x is rounded to three places before the compare, so small float drift does not fail the
        // test. The icons are expected in the order GetComponentsInChildren returns them.
        Assert.Equal(xs.Split(',').Select(float.Parse), placed.Select(i => (float)Math.Round(i.transform.localPosition.x, 3)));
        Assert.All(placed, i => Assert.Equal(z, i.transform.localPosition.z, 3));
        Assert.All(placed, i => Assert.Equal(scale, i.transform.localScale.x, 3));
        Object.Destroy(target);
    }

    [Fact]
    public void SegmentsLoopGoOnJumpOnOfferedButtonsAndEndRewound()
    {
        // The test only makes a main camera if none exists, and the camera is left in place for
        // later tests.
        if (Camera.main == null)
        {
            GameObject camera = new GameObject("rule_camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
        }
        GameObject target = new GameObject("rule_segments");
        GameObject video = new GameObject("rule_segment_video");
        video.transform.SetParent(target.transform);
        VideoPlayerHelper player = video.AddComponent<VideoPlaybackBehaviour>().VideoPlayer;
        VideoInteractionManager manager = target.AddComponent<VideoInteractionManager>();
        manager.mReplayButton = GameObject.CreatePrimitive(PrimitiveType.Cube);
        manager.mReplayButton.name = "rule_replay";
        GameObject buttonA = GameObject.CreatePrimitive(PrimitiveType.Cube);
        buttonA.name = "rule_a";
        GameObject buttonB = GameObject.CreatePrimitive(PrimitiveType.Cube);
        buttonB.name = "rule_b";
        // Segments: the intro runs 0 to 1 and then goes to the menu. The menu runs 1 to 2, loops,
        // and offers only a. Segments a and b each run one second and have no next segment.
        manager.mVideoButtons = new[]
        {
            new VideoButton { VideoID = "intro", StartAt = 0, StopAt = 1, NextVideoID = "menu", NextButtonVideoID = new string[0] },
            new VideoButton { VideoID = "menu", StartAt = 1, StopAt = 2, Loop = true, NextButtonVideoID = new[] { "a" } },
            new VideoButton { VideoID = "a", Button = buttonA, StartAt = 2, StopAt = 3, NextButtonVideoID = new string[0] },
            new VideoButton { VideoID = "b", Button = buttonB, StartAt = 3, StopAt = 4, NextButtonVideoID = new string[0] },
        };
        string file = Path.Combine(Application.persistentDataPath, "segments.mp4");
        // The stub player's Load only checks that the file exists, so eight zero bytes are enough.
        // Every video counts as 60 seconds long.
        System.IO.File.WriteAllBytes(file, new byte[8]);
        Host.RunFrames(1);
        player.Load(file, VideoPlayerHelper.MediaType.ON_TEXTURE, true, 0f);

        Host.RunFrames(55);    // past the intro: on to the menu
        // A position between 1 and 1.2 means the intro ended and the menu started at its own start
        // of 1.
        Assert.InRange(player.GetCurrentPosition(), 1f, 1.2f);
        Host.RunFrames(50);    // past the menu's end: it loops
        // The position is back inside 1 to 1.2 rather than past 2, so the menu looped.
        Assert.InRange(player.GetCurrentPosition(), 1f, 1.2f);
        Host.Tap("rule_b");    // not offered by the menu
        // The menu does not offer b, so tapping it must not jump to 3.
        Assert.InRange(player.GetCurrentPosition(), 1f, 2f);
        Host.Tap("rule_a");
        // Tapping the offered button a jumps to a's start at 2.
        Assert.InRange(player.GetCurrentPosition(), 2f, 2.1f);
        Host.RunFrames(50);    // past a's end, which has no next segment
        // When a ends with no next segment, the video is paused and rewound to 0.
        Assert.Equal(VideoPlayerHelper.MediaState.PAUSED, player.GetStatus());
        Assert.Equal(0f, player.GetCurrentPosition());
        Host.Tap("rule_replay");
        Assert.Equal(VideoPlayerHelper.MediaState.PLAYING, player.GetStatus());
        // Object.Destroy takes effect at the end of the frame, so one more frame is run to clear
        // the objects before the next test.
        foreach (GameObject made in new[] { target, manager.mReplayButton, buttonA, buttonB })
        {
            Object.Destroy(made);
        }
        Host.RunFrames(1);
    }

    [Fact]
    public void PhotoTakenInLandscapeIsTurned()
    {
        GameObject photo = new GameObject("rule_photo");
        photo.transform.position = new Vector3(0.5f, 0.5f, 0);
        photo.AddComponent<GUITexture>();
        FacebookShare share = photo.AddComponent<FacebookShare>();
        share.frame = new GameObject("rule_frame").AddComponent<GUITexture>();
        share.ads_banner = new GameObject("rule_banner").AddComponent<GUITexture>();
        share.m_ARSceneUI = new GameObject("rule_ui").AddComponent<ARSceneUI>();
        // A landscape screen during the capture makes the photo come out turned. Portrait is
        // restored before the check so that later tests see the usual screen.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Host.RunFrames(1);
        Host.Tap("rule_photo");
        Host.RunFrames(2);
        Screen.orientation = ScreenOrientation.Portrait;
        byte[] png = System.IO.File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "fbscreenshot.png"));
        // In a PNG, bytes 16 to 23 hold the width and the height as big-endian ints. The photo's
        // width must equal the portrait screen's height, and its height the screen's width.
        Assert.Equal(new[] { Screen.height, Screen.width }, new[] { png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19], png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] });
        foreach (Component part in new Component[] { photo.transform, share.frame, share.ads_banner, share.m_ARSceneUI })
        {
            Object.Destroy(part.gameObject);
        }
        Host.RunFrames(1);
    }

    /// <summary>
    /// Writes a JSON file into the data folder that FileManager reads, where the hunt code will
    /// find it.
    /// </summary>
    static void WriteData(string name, string json)
    {
        System.IO.File.WriteAllText(FileManager.AppendPathString(FileManager.DataFolderPath, name), json);
    }

    [Fact]
    public void HuntProgressIsLaidOverTheGamesSavedAfterEachScanAndReadBack()
    {
        // Game 2 gives by_sequence as a string, not a bool, and has no prizes. Game 1's prize is
        // voucher 13.
        WriteData("huntgames.json", "{\"hunt_games\":[{\"id\":\"1\",\"by_sequence\":true,\"prizes\":[\"13\"],"
            + "\"hunts\":[{\"name\":\"a0\",\"sequence\":0},{\"name\":\"a1\",\"sequence\":1}]},"
            + "{\"id\":\"2\",\"by_sequence\":\"true\",\"prizes\":[],\"hunts\":[{\"name\":\"b0\",\"sequence\":0}]}]}");
        // The progress file includes a hunt called "gone" and a game 9, and neither exists in the
        // games file.
        WriteData("playerdata.json", "{\"hunt_games\":[{\"id\":\"1\",\"is_completed\":\"False\",\"hunts\":"
            + "[{\"name\":\"a0\",\"is_completed\":\"True\"},{\"name\":\"gone\",\"is_completed\":\"True\"}]},"
            + "{\"id\":\"9\",\"is_completed\":\"True\",\"hunts\":[]}]}");
        // Refresh lays the saved progress over the games. Games come from the games file, so game
        // 9 does not appear, and only a0 is taken as done.
        HuntManager.Refresh();
        Assert.Equal(new[] { "1", "2" }, HuntManager.HuntGames.Select(g => g.Id));
        Assert.True(HuntManager.GetHuntGameById("1").GetHuntByName("a0").IsCompleted);
        Assert.False(HuntManager.GetHuntGameById("1").GetHuntByName("a1").IsCompleted);
        // A prize is valid only once its game is complete.
        Assert.False(HuntManager.IsPrizeValidByVoucherId("13"));

        // Scanning a1 completes game 1, while an unknown name is refused. Refresh then reads back
        // the file that the scan saved.
        Assert.True(HuntManager.ScannedHunt("a1"));
        Assert.False(HuntManager.ScannedHunt("unknown"));
        Assert.True(HuntManager.IsPrizeValidByVoucherId("13"));
        HuntManager.Refresh();
        Assert.True(HuntManager.GetHuntGameById("1").IsCompleted);
        Assert.True(HuntManager.GetHuntGameById("1").GetHuntByName("a1").IsCompleted);
        Assert.False(HuntManager.GetHuntGameById("2").IsCompleted);
        // The save writes only the games that exist, so game 9's progress is dropped.
        Assert.DoesNotContain("\"9\"", System.IO.File.ReadAllText(FileManager.AppendPathString(FileManager.DataFolderPath, "playerdata.json")));
    }

    [Fact]
    public void TurnOffRemovesThePlaceholderMeshAndMaskOutSetsEveryMaterialSlot()
    {
        GameObject placeholder = GameObject.CreatePrimitive(PrimitiveType.Cube);
        placeholder.AddComponent<TurnOffBehaviour>();
        GameObject masked = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // Two material slots test that every slot is replaced with the mask, not only the first
        // one.
        masked.GetComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("A")), new Material(Shader.Find("B")) };
        Material mask = new Material(Shader.Find("DepthMask"));
        masked.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
        // One frame lets both behaviours act on their objects.
        Host.RunFrames(1);
        Assert.Null(placeholder.GetComponent<MeshRenderer>());
        Assert.Null(placeholder.GetComponent<MeshFilter>());
        Assert.Equal(new[] { mask, mask }, masked.GetComponent<Renderer>().sharedMaterials);
        Object.Destroy(placeholder);
        Object.Destroy(masked);
    }

    [Fact]
    public void AGameCompletesOnlyWhenEveryHuntIsDone()
    {
        // Game 7 has two hunts in sequence and prize 70. Setting it as the only game means that
        // the save writes game 7 alone.
        var game = new HuntGame("7", new List<Hunt> { new Hunt("c0", 0), new Hunt("c1", 1) }, true, new HuntPrize(new[] { "70" }));
        HuntManager.HuntGames = new List<HuntGame> { game };
        // An unknown hunt name is refused.
        Assert.False(game.SetHuntCompleteByName("c9"));
        // The last hunt is the one with the highest sequence, c1.
        Assert.True(game.IsLastHunt(game.GetHuntByName("c1")));
        Assert.False(game.IsLastHunt(game.GetHuntByName("c0")));
        game.SetHuntCompleteByName("c0");
        game.CompleteCurrentHunt();
        // With only c0 done, CompleteCurrentHunt leaves the game incomplete.
        Assert.False(game.IsCompleted);
        game.GetHuntByName("c1").Complete();
        game.CompleteCurrentHunt();
        // Once every hunt is done the game completes, and the save records it in playerdata.json.
        Assert.True(game.IsCompleted);
        Assert.Contains("\"id\":\"7\",\"is_completed\":\"True\"", System.IO.File.ReadAllText(FileManager.AppendPathString(FileManager.DataFolderPath, "playerdata.json")));
    }
}
