/*
 * Scenes of the Facebook sign-in, friends list, error screen and vouchers.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterFacebookScenes()
    {
        // Only FbLogin and FacebookTestScene take build indexes, 4 and 5. The other three are
        // registered with -1, which gives them no index.
        Host.RegisterScene("FbLogin", 4, BuildFbLogin);
        Host.RegisterScene("FacebookTestScene", 5, BuildFacebookTest);
        Host.RegisterScene("FbFriends", -1, BuildFbFriends);
        Host.RegisterScene("FbError", -1, BuildFbError);
        Host.RegisterScene("Redeem", -1, BuildRedeem);
    }

    /// <summary>The toast object that the screens find by name; scene 5's script adds its own toast.</summary>
    static GameObject Toast(bool withScript)
    {
        // Both forms name the object "Toast". Only the form with withScript true carries
        // testingToast.
        return withScript ? Make("Toast", typeof(testingToast)) : Make("Toast");
    }

    /// <summary>The sign-in screen: Back, and the logged-in panel with the name, picture and its buttons.</summary>
    static void BuildFbLogin()
    {
        GameObject canvas = Canvas();
        Toast(true);
        Make("OpenFacebook", typeof(OpenFacebook));
        FbLoginUI login = Add<FbLoginUI>("FbLoginUI");
        login.mGreyTransparent = Art("GreyTransparent", 4, 4);
        UIButton(canvas, "Back", login.BackButtonTapped);
        GameObject panel = Panel(canvas, "LoggedInPanel");
        login.m_LoggedInPanel = panel;
        login.m_UserProfileImage = UIImage(panel, "ProfilePicture");
        login.m_UsernameText = UIText(panel, "Username", string.Empty);
        UIButton(panel, "Continue", login.ContinueButtonTapped);
        UIButton(panel, "Friends", login.FriendsButtonTapped);
        UIButton(panel, "Sign Out", login.SignOutButtonTapped);
        // The panel starts inactive, so the name, picture and the Continue, Friends and Sign Out
        // buttons inside it are hidden too. A fresh scene shows only Back until something
        // activates the panel.
        panel.SetActive(false);
    }

    static void BuildFacebookTest()
    {
        Toast(false);
        Make("CloseFacebook", typeof(CloseFacebook));
        // fblogintesting gets a 720 by 1280 background and a 4 by 4 grey texture, both blank as
        // Art makes them.
        fblogintesting login = Add<fblogintesting>("fblogintesting");
        login.mBackground = Art("Background", 720, 1280);
        login.mGreyTransparent = Art("GreyTransparent", 4, 4);
    }

    static void BuildFbError()
    {
        GameObject canvas = Canvas();
        FbErrorUI error = Add<FbErrorUI>("FbErrorUI");
        // The message is fixed text set here. Main Menu and Login each call a method of FbErrorUI.
        UIText(canvas, "Message", "Please allow access to your e-mail address to continue.");
        UIButton(canvas, "Main Menu", error.GoToMain);
        UIButton(canvas, "Login", error.GoToFbLogin);
    }

    /// <summary>The friends list: its panel, empty text, Back, and the row, load-more and no-more prefabs.</summary>
    static void BuildFbFriends()
    {
        GameObject canvas = Canvas();
        Toast(true);
        FbFriendsUI friends = Add<FbFriendsUI>("FbFriendsUI");
        // Canvas() adds a CanvasScaler to every canvas it makes, so this lookup finds the one made
        // just above.
        friends.m_CanvasScaler = canvas.GetComponent<CanvasScaler>();
        friends.contentPanel = Panel(canvas, "ContentPanel").transform;
        friends.m_EmptyText = UIText(canvas, "EmptyText", "No friends are using the app yet.").gameObject;
        // The empty-list text starts inactive.
        friends.m_EmptyText.SetActive(false);
        UIButton(canvas, "Back", friends.BackToLogin);

        // The row prefab is built like the other prefabs here. Its Name and ProfilePicture
        // children are made first, then the row is registered as FriendListButton, and then its
        // RectTransform, Image, FriendListButton and Button are added.
        GameObject row = new GameObject("FriendListButton");
        Text name = UIText(row, "Name", string.Empty);
        Image picture = UIImage(row, "ProfilePicture");
        Host.RegisterPrefab("FriendListButton", row);
        row.AddComponent<RectTransform>();
        row.AddComponent<Image>();
        FriendListButton friend = row.AddComponent<FriendListButton>();
        friend.button = row.AddComponent<Button>();
        friend.nameLabel = name;
        friend.profilePic = picture;
        friends.friendListButton = row;

        // The Load More prefab has only a label, an Image and a Button, and no listener is added
        // here.
        GameObject loadMore = new GameObject("LoadMoreButton");
        UIText(loadMore, "Label", "Load More");
        Host.RegisterPrefab("LoadMoreButton", loadMore);
        loadMore.AddComponent<RectTransform>();
        loadMore.AddComponent<Image>();
        loadMore.AddComponent<Button>();
        friends.m_LoadMoreButton = loadMore;

        // This prefab is plain text with no button.
        GameObject noMore = new GameObject("NoMoreFriendText");
        Host.RegisterPrefab("NoMoreFriendText", noMore);
        noMore.AddComponent<RectTransform>();
        noMore.AddComponent<Text>().text = "No more friends.";
        friends.m_NoMoreFriendText = noMore;
    }

    /// <summary>
    /// The vouchers: NewRedeemUI on the object "UI" that the rows find, the list, detail,
    /// confirmation and loading views, the row prefab, and the hunt list that prizes are checked in.
    /// </summary>
    static void BuildRedeem()
    {
        GameObject canvas = Canvas();
        Toast(true);
        Make("HuntManager", typeof(HuntManager));
        NewRedeemUI ui = Add<NewRedeemUI>("UI");

        // The list view is the only one of the four views left active, so the scene opens on it.
        GameObject list = Panel(canvas, "VoucherListView");
        ui.mVoucherListView = list;
        ui.infoText = UIText(list, "InfoText", string.Empty);
        ui.mVoucherListContentPanel = Panel(list, "VoucherListContent");
        UIButton(list, "Back", ui.BackToMain);

        GameObject detail = Panel(canvas, "VoucherDetailView");
        ui.mVoucherDetailView = detail;
        ui.mVoucherDetailImage = UIImage(detail, "DetailImage");
        ui.mVoucherDetailTitle = UIText(detail, "DetailTitle", string.Empty);
        ui.mVoucherDetailDescription = UIText(detail, "DetailDescription", string.Empty);
        ui.mVoucherDetailDate = UIText(detail, "DetailDate", string.Empty);
        // The Redeem button is stored as a GameObject on the script. Share and Back to list are
        // wired to handlers but not stored.
        ui.mRedeemButton = UIButton(detail, "Redeem", ui.RedeemButtonClicked).gameObject;
        UIButton(detail, "Share", ui.ShareToFacebook);
        UIButton(detail, "Back to list", ui.showListView);
        // The detail, confirmation and loading views are each built and then made inactive.
        detail.SetActive(false);

        GameObject confirm = Panel(canvas, "VoucherRedeemConfirmationView");
        ui.mVoucherRedeemConfirmationView = confirm;
        UIButton(confirm, "Confirm", ui.ConfirmRedeemClicked);
        confirm.SetActive(false);

        ui.mLoadingView = Panel(canvas, "LoadingView");
        UIText(ui.mLoadingView, "LoadingText", "Loading");
        ui.mLoadingView.SetActive(false);

        GameObject row = new GameObject("VoucherListButton");
        Text title = UIText(row, "Title", string.Empty);
        Text description = UIText(row, "Description", string.Empty);
        Image image = UIImage(row, "Image");
        // The RedeemedBanner is a Text child stored as a GameObject rather than as its Text.
        GameObject banner = UIText(row, "RedeemedBanner", "Redeemed").gameObject;
        Host.RegisterPrefab("VoucherListButton", row);
        row.AddComponent<RectTransform>();
        row.AddComponent<Image>();
        VoucherListButton voucher = row.AddComponent<VoucherListButton>();
        voucher.button = row.AddComponent<Button>();
        // The listener is bound to this row's own VoucherListButton component.
        voucher.button.onClick.AddListener(voucher.ButtonClicked);
        voucher.title = title;
        voucher.description = description;
        voucher.image = image;
        voucher.redeemedBanner = banner;
        ui.mVoucherListButton = row;
    }
}
