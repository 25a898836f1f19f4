/*
 * Runs the Facebook sign-in, friends and voucher screens in the player and checks output order and
 * saved files, choosing the error, empty or one-page cases through PlayerRun.Account, a proxy
 * setting or hand-written session and player-data files. SignedIn prepares a data folder that has
 * already gone through sign-in, so the Friends and Redeem tests start from a stored session.
 * VoucherRuleTests drives VouchersManager, RedeemVoucherClass and NewRedeemUI directly in the
 * shared engine collection, feeding JSON and local file URLs where the screens would use server
 * answers.
 */
using System.Collections;
using System.Reflection;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J10, J11, J12: the Facebook sign-in, the friends list and the vouchers, through the player.
public class FacebookJobTests
{
    /// <summary>A data folder signed in on the FbLogin screen, as a user would before Friends or Redeem.</summary>
    static PlayerRun SignedIn()
    {
        var player = new PlayerRun();
        // Two frames to load, the login click, then three frames for sign-in to finish before the
        // folder is handed back for reuse.
        player.Run("FbLogin", "frames 2", "click RedeemFBLoginButton", "frames 3");
        return player;
    }

    [Fact]
    public void SignInShowsTheNameThenFriendsSignOutAndContinueToRedeem()
    {
        var player = new PlayerRun();
        // One continuous run: sign in, open Friends and come back, sign out, sign in again and
        // Continue to Redeem.
        player.Run("FbLogin", "frames 2", "click RedeemFBLoginButton", "frames 3", "screen", "click Friends", "frames 2",
            "click Back", "frames 3", "click Sign Out", "frames 2", "screen", "click RedeemFBLoginButton", "frames 3",
            "click Continue", "frames 3");
        player.InOrder("screen Text: Alex Example", "scene FbFriends", "scene FbLogin", "screen Button: RedeemFBLoginButton",
            "Send cydeVik API Ok!: {\"code\":200}", "scene Redeem");

        // With the server out of reach, Continue takes the loading screen down again and says so.
        var unreachable = new PlayerRun();
        // Pointing http_proxy at a closed local port makes the Continue request fail.
        unreachable.Settings["http_proxy"] = "http://127.0.0.1:1";
        unreachable.Run("FbLogin", "frames 2", "click RedeemFBLoginButton", "frames 3", "click Continue", "frames 3", "screen");
        unreachable.InOrder("Send cydeVik API Error", "screen Label: An error occurred, please try again later.");
        Assert.DoesNotContain("Label: Loading", unreachable.After("Send cydeVik API Error"));
    }

    [Fact]
    public void DeclinedEmailSignsOutToTheErrorScreenAndItsButtonsLeadOn()
    {
        // The declined account's sign-in lands on FbError instead of completing.
        var player = new PlayerRun { Account = "account-declined.json" };
        // The sign-in steps are replayed three times, each followed by a different FbError exit:
        // Login, Escape and Main Menu.
        string[] signIn = { "frames 2", "click RedeemFBLoginButton", "frames 4" };
        player.Run("FbLogin", signIn.Concat(new[] { "click Login", "frames 2" }).Concat(signIn)
            .Concat(new[] { "key escape", "frames 2" }).Concat(signIn).Concat(new[] { "click Main Menu" }).ToArray());
        // Login and Escape both lead back to FbLogin; only Main Menu ends in mymain.
        player.InOrder("scene FbError", "scene FbLogin", "scene FbError", "scene FbLogin", "scene FbError", "scene mymain");
        // None of the three exits may leave a session file behind.
        Assert.False(File.Exists(player.File("facebook_session.txt")));

        // Scene 5 signs the same account in without its e-mail and goes on to Redeem.
        var sceneFive = new PlayerRun { Account = "account-declined.json" };
        sceneFive.Run("5", "frames 2", "click RedeemFBLoginButton", "frames 3", "screen", "click RedeemContinueButton", "frames 3");
        sceneFive.InOrder("Login as Casey Declined", "WWW Ok!: {\"code\":200}", "scene Redeem");
        Assert.DoesNotContain("Exception", sceneFive.Output);
    }

    [Fact]
    public void OfflineToastOnBothSignInScreensThatSwitchEachOtherAndTheOlderOneContinuesToRedeem()
    {
        var player = new PlayerRun();
        // Network toggles mid-run: the offline toast, Open Facebook switching to
        // FacebookTestScene, sign in and out there, the toast again offline, Open Facebook
        // switching back to FbLogin, then an online sign-in and Continue.
        player.Run("FbLogin", "offline", "click RedeemFBLoginButton", "screen", "online", "click Open Facebook", "frames 2",
            "click RedeemFBLoginButton", "frames 3", "screen", "click RedeemFBLogoutButton", "frames 2", "offline",
            "click RedeemFBLoginButton", "screen", "click Open Facebook", "frames 2", "online", "click Open Facebook", "frames 2",
            "click RedeemFBLoginButton", "frames 3", "click RedeemContinueButton", "frames 3");
        const string toast = "screen Label: No internet connectivity detected. Please reconnect and try again.";
        // The toast appears once on each sign-in screen, and the run ends on Redeem after the
        // server answers 200.
        player.InOrder(toast, "scene FacebookTestScene", "screen Label: Login as Alex Example", toast, "scene FbLogin",
            "scene FacebookTestScene", "WWW Ok!: {\"code\":200}", "scene Redeem");
        Assert.DoesNotContain("Exception", player.Output);
    }

    [Fact]
    public void FriendsListLoadsMoreUntilNoMoreAndShowsEmptyAndErrorStates()
    {
        var player = SignedIn();
        // Load More fetches a second page; the list ends with No more friends, and Escape goes
        // back to FbLogin, not the main menu.
        player.Run("FbFriends", "frames 3", "click Load More", "frames 3", "screen", "key escape", "frames 2");
        player.InOrder("Text: Sam Sample", "Text: Robin Roe", "Text: Jordan Doe", "Text: No more friends.", "scene FbLogin");
        Assert.DoesNotContain("scene mymain", player.Output);
        var onePage = new PlayerRun { Account = "account-one-page.json" };
        // A hand-written session file stands in for signing in; this account's friends fit in one
        // page, so No more friends shows without Load More.
        File.WriteAllText(onePage.File("facebook_session.txt"), "1000000000000005");
        onePage.Run("FbFriends", "frames 3", "screen");
        onePage.InOrder("Text: Alex Example", "Text: Sam Sample", "Text: No more friends.");
        // A folder with no session file shows the retrieval error.
        Assert.Contains("Label: Can't retrieve your friends list", new PlayerRun().Run("FbFriends", "frames 3", "screen"));
        var declined = new PlayerRun { Account = "account-declined.json" };
        File.WriteAllText(declined.File("facebook_session.txt"), "1000000000000009");
        // The declined account with a session shows the empty-list message.
        Assert.Contains("Text: No friends are using the app yet.", declined.Run("FbFriends", "frames 3", "screen"));
    }

    [Fact]
    public void VouchersListPrizesOnceTheHuntIsCompleteAndRedeemSavesTheList()
    {
        var player = SignedIn();
        // The bundled hunt list is copied in so the hunt prizes can be tied to hunt game 1.
        File.Copy(Path.Combine(Repo.Root, "002_Vuforia", "StreamingAssets", "huntgames.json"), player.File("huntgames.json"));
        // Before any hunt is completed, only the general voucher is listed.
        string before = player.Run("Redeem", "frames 4", "screen");
        Assert.Contains("Text: Free coffee", before);
        Assert.DoesNotContain("Hunt prize", before);
        Assert.DoesNotContain("Old offer", before);

        // Marking hunt game 1 completed in playerdata.json makes its two prizes appear on the next
        // Redeem run.
        File.WriteAllText(player.File("playerdata.json"), "{\"hunt_games\":[{\"id\":\"1\",\"is_completed\":\"True\",\"hunts\":[]}]}");
        // Free coffee is opened, redeemed, confirmed and shared, and two Escapes lead back through
        // the list to mymain.
        string after = player.Run("Redeem", "frames 4", "screen", "click Free coffee", "click Redeem", "click Confirm", "frames 2",
            "click Share", "frames 2", "key escape", "screen", "key escape");
        Assert.Contains("Text: Hunt prize: museum entry", after);
        Assert.Contains("Text: Hunt prize: souvenir", after);
        player.InOrder("WWW Get redeem voucher Ok!: {\"code\":200}",
            "Facebook feed http://promo.example name=Free coffee", "screen UIButton: Back\n", "scene mymain");
        // The saved list must mark the first voucher, V100, as redeemed.
        JsonData saved = JsonMapper.ToObject(File.ReadAllText(player.File("vouchers.json")))["result"];
        Assert.Equal("Yes", (string)saved[0]["redeemed"]);
        Assert.Equal("V100", (string)saved[0]["voucherid"]);
    }
}

// The voucher rules the Redeem screen rests on, called directly.
[Collection("engine")]
public class VoucherRuleTests
{
    /// <summary>
    /// Reuses the VouchersManager already on the object if there is one, and replaces its node with
    /// the parsed JSON.
    /// </summary>
    static VouchersManager Manager(GameObject go, string json)
    {
        VouchersManager manager = go.GetComponent<VouchersManager>() ?? go.AddComponent<VouchersManager>();
        manager.SetVouchersNode(SimpleJSON.JSON.Parse(json));
        return manager;
    }

    [Fact]
    public void MergingTakesTheRedeemedFlagOfTheSameCodeAndTheLastDuplicateWins()
    {
        GameObject go = new GameObject("Vouchers");
        // Before merging: A=No, B=No. Incoming: B=No, C=Yes, then B=Yes. A keeps No at index 0,
        // and B takes Yes from the last B, so a later duplicate overrides an earlier one.
        VouchersManager manager = Manager(go, "{\"result\":[{\"voucherid\":\"A\",\"redeemed\":\"No\"},{\"voucherid\":\"B\",\"redeemed\":\"No\"}]}");
        manager.MergingJSON(SimpleJSON.JSON.Parse("{\"result\":[{\"voucherid\":\"B\",\"redeemed\":\"No\"},"
            + "{\"voucherid\":\"C\",\"redeemed\":\"Yes\"},{\"voucherid\":\"B\",\"redeemed\":\"Yes\"}]}"));
        Assert.Equal("No", manager.GetVoucherStatus(0));
        Assert.Equal("Yes", manager.GetVoucherStatus(1));
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void AFailedVoucherImageLoadsTheErrorImage()
    {
        GameObject go = new GameObject("Vouchers");
        MonoBehaviour runner = go.AddComponent<VouchersManager>();
        var failed = new RedeemVoucherClass();
        // A file URL to a missing image makes the download fail, and two frames let the coroutine
        // finish and assign the error image.
        runner.StartCoroutine(failed.DownloadImage("file:///no/such/voucher.png"));
        Host.RunFrames(2);
        Assert.Equal("ErrorImage", failed.VoucherImage.name);
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void RedeemAnswer400MarksTheVoucherRedeemedAnd404LeavesIt()
    {
        // The UI runs its first frame offline, and the network is restored before the redeem
        // answers are fed in.
        Host.Online = false;
        GameObject go = new GameObject("UI");
        NewRedeemUI ui = go.AddComponent<NewRedeemUI>();
        ui.mVoucherListView = new GameObject("List");
        ui.mVoucherDetailView = new GameObject("Detail");
        ui.mVoucherRedeemConfirmationView = new GameObject("Confirm");
        ui.mLoadingView = new GameObject("Loading");
        ui.mRedeemButton = new GameObject("Redeem");
        ui.mVoucherDetailImage = new GameObject("Image").AddComponent<Image>();
        ui.mVoucherDetailTitle = new GameObject("Title").AddComponent<Text>();
        ui.mVoucherDetailDescription = new GameObject("Description").AddComponent<Text>();
        ui.mVoucherDetailDate = new GameObject("Date").AddComponent<Text>();
        Host.RunFrames(1);
        Host.Online = true;
        VouchersManager manager = Manager(go, "{\"result\":[{\"voucherid\":\"V101\",\"redeemed\":\"No\"},{\"voucherid\":\"V999\",\"redeemed\":\"No\"}]}");
        // GetRedeemVoucher is private, so it is fetched by reflection and given a WWW that reads a
        // local answer file in place of the server.
        MethodInfo redeem = typeof(NewRedeemUI).GetMethod("GetRedeemVoucher", BindingFlags.NonPublic | BindingFlags.Instance);
        string answer = Path.Combine(Directory.CreateTempSubdirectory("redeem-").FullName, "answer.json");
        // Case one: a 400 answer for V101 at index 0 marks it Yes, shows its banner and hides
        // Redeem. Case two: a 404 for V999 at index 1 leaves it No, keeps Redeem shown and the
        // banner hidden.
        foreach (var (index, code, redeemed) in new[] { (0, 400, "Yes"), (1, 404, "No") })
        {
            VoucherListButton row = new GameObject("Row").AddComponent<VoucherListButton>();
            row.title = ui.mVoucherDetailTitle;
            row.description = ui.mVoucherDetailDescription;
            row.image = ui.mVoucherDetailImage;
            row.redeemedBanner = new GameObject("Banner");
            row.index = index;
            // The row is clicked before the answer is fed, and the asserts then read that row's
            // index.
            ui.ButtonClicked(row);
            File.WriteAllText(answer, "{\"code\":" + code + "}");
            ui.StartCoroutine((IEnumerator)redeem.Invoke(ui, new object[] { new WWW("file://" + answer) }));
            Host.RunFrames(2);
            Assert.Equal(redeemed, manager.GetVoucherStatus(index));
            Assert.Equal(code == 404, ui.mRedeemButton.activeInHierarchy);
            Assert.Equal(code == 400, row.redeemedBanner.activeInHierarchy);
        }
        UnityEngine.Object.Destroy(go);
    }
}
