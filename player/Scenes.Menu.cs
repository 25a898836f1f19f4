/*
 * Scenes of the app's start, main menu, information and loading screens, and the cache and
 * folder tools, each in a scene of its own.
 */
using UnityEngine;

public static partial class Scenes
{
    static void RegisterMenuScenes()
    {
        // The start scene, build index 0, puts LoadScreen and IOManager together on one object.
        Host.RegisterScene("start", 0, () => Make("LoadScreen", typeof(LoadScreen), typeof(IOManager)));
        // Only start, mymain, update and ver1 are given build indexes (0, 2, 1 and 3 across the
        // scene files). Every other scene is registered with -1.
        Host.RegisterScene("mymain", 2, BuildMainMenu);
        Host.RegisterScene("advertise", -1, BuildAdvertise);
        Host.RegisterScene("troubleshoot", -1, BuildTroubleshoot);
        Host.RegisterScene("loading", -1, () => Make("Loading", typeof(loadingSceneScript)));
        // contact and troubleshootscreen pass both Back and Email handlers. guide passes only
        // Back, so InfoScreen gives it no Email button.
        Host.RegisterScene("contact", -1, () => { ContactUsUI s = Add<ContactUsUI>("ContactUsUI"); InfoScreen(s.BackButtonTapped, s.EmailButtonTapped); });
        Host.RegisterScene("guide", -1, () => InfoScreen(Add<GuideUI>("GuideUI").BackButtonTapped));
        Host.RegisterScene("troubleshootscreen", -1, () => { TroubleshootScreenUI s = Add<TroubleshootScreenUI>("TroubleshootScreenUI"); InfoScreen(s.BackButtonTapped, s.EmailButtonTapped); });
        Host.RegisterScene("loadingscreen", -1, () => Make("LoadingScreen", typeof(loadingscreen)));
        Host.RegisterScene("loadingscreenui", -1, BuildLoadingScreenUI);
        Host.RegisterScene("sharingscreen", -1, BuildSharingScreen);
        Host.RegisterScene("noconnection", -1, BuildNoConnection);
        // The screen's texture is a blank 720 by 1280 image named splash.
        Host.RegisterScene("drawtexture", -1, () => Make("DrawTextureScreen").AddComponent<DrawTextureScreen>().aTexture = Art("splash", 720, 1280));
        Host.RegisterScene("clearcache", -1, () => Make("ClearCache", typeof(ClearCache)));
        Host.RegisterScene("filebrowser", -1, () => Make("FileBrowser", typeof(FileBrowser)));

        // The loading overlay prefab that LoadingManager loads by name.
        GameObject overlay = new GameObject("Loading");
        overlay.AddComponent<RectTransform>();
        overlay.AddComponent<LoadingObjectScript>();
        // The overlay is made once, when the scenes are registered, and not inside any builder.
        // DontDestroyOnLoad marks it to outlive scene loads.
        Object.DontDestroyOnLoad(overlay);
        Host.RegisterPrefab("Loading", overlay);
    }

    static void BuildMainMenu()
    {
        GameObject canvas = Canvas();
        MainScene main = Add<MainScene>("MainScene");
        GameObject analytics = Make("GAv3", typeof(GoogleAnalyticsV3));
        // MyGAv3 is handed the GoogleAnalyticsV3 on the same object directly.
        analytics.AddComponent<MyGAv3>().googleAnalytics = analytics.GetComponent<GoogleAnalyticsV3>();
        Make("ExitApplication", typeof(ExitApplication));
        // Each button opens a scene by name through MainScene.OpenScene. Vouchers goes to FbLogin,
        // not straight to Redeem.
        UIButton(canvas, "Scan", () => main.OpenScene("ver1"));
        UIButton(canvas, "History", () => main.OpenScene("history"));
        UIButton(canvas, "Offline Videos", () => main.OpenScene("main"));
        UIButton(canvas, "Vouchers", () => main.OpenScene("FbLogin"));
        UIButton(canvas, "Guide", () => main.OpenScene("guide"));
        UIButton(canvas, "Contact Us", () => main.OpenScene("contact"));
        UIButton(canvas, "Troubleshoot", () => main.OpenScene("troubleshootscreen"));
    }

    /// <summary>The first part's touch menu: GUITexture buttons placed down the screen.</summary>
    static void BuildAdvertise()
    {
        // The four buttons step down the screen by 0.15 of its height, from y 0.7 to 0.25.
        // TextureObject centres each 200 by 80 inset on its point.
        Make("Background", typeof(backgroundImage));
        TextureObject("Start", 0.5f, 0.7f).gameObject.AddComponent<startButton>();
        TextureObject("Troubleshoot", 0.5f, 0.55f).gameObject.AddComponent<troubleshootButton>();
        TextureObject("Email", 0.5f, 0.4f).gameObject.AddComponent<emailButton>();
        TextureObject("Visit", 0.5f, 0.25f).gameObject.AddComponent<visitButton>();
        Make("CloseApp", typeof(close_app));
    }

    static void BuildTroubleshoot()
    {
        // Back sits near the top left, at 0.15 and 0.9 of the viewport.
        TextureObject("Back", 0.15f, 0.9f).gameObject.AddComponent<backButton>();
        TextureObject("ContactUs", 0.5f, 0.4f).gameObject.AddComponent<contactUsButton>();
        Make("BacktoMain", typeof(BacktoMain));
    }

    /// <summary>A screen's Back (and Email) UI buttons wired to its script's handlers.</summary>
    static void InfoScreen(System.Action back, System.Action email = null)
    {
        GameObject canvas = Canvas();
        UIButton(canvas, "Back", back);
        // With no email handler, only Back is made.
        if (email != null)
        {
            UIButton(canvas, "Email", email);
        }
    }

    static void BuildLoadingScreenUI()
    {
        LoadingScreenUI screen = Add<LoadingScreenUI>("LoadingScreenUI");
        // All five textures share the viewport centre, so each 200 by 80 inset covers the same
        // spot.
        screen.titleBar = TextureObject("TitleBar", 0.5f, 0.5f);
        screen.screenTitle = TextureObject("ScreenTitle", 0.5f, 0.5f);
        screen.background = TextureObject("Background", 0.5f, 0.5f);
        screen.instruction = TextureObject("Instruction", 0.5f, 0.5f);
        screen.loadingBar = TextureObject("LoadingBar", 0.5f, 0.5f);
    }

    static void BuildSharingScreen()
    {
        SharingScreenUI screen = Add<SharingScreenUI>("SharingScreenUI");
        screen.background = TextureObject("Background", 0.5f, 0.5f);
        screen.sharingToFacebook = TextureObject("SharingToFacebook", 0.5f, 0.5f);
        screen.Spinner = Art("spinner", 64, 64);
    }

    static void BuildNoConnection()
    {
        NoConnectionScreenUI screen = Add<NoConnectionScreenUI>("NoConnectionScreenUI");
        screen.titleBar = TextureObject("TitleBar", 0.5f, 0.5f);
        screen.screenTitle = TextureObject("ScreenTitle", 0.5f, 0.5f);
        screen.background = TextureObject("Background", 0.5f, 0.5f);
        screen.logo = TextureObject("Logo", 0.5f, 0.5f);
        screen.emailButton = TextureObject("EmailButton", 0.5f, 0.3f);
        // BackButton goes near the top right and EmailButton lower centre. The other four stay at
        // the centre.
        screen.backButton = TextureObject("BackButton", 0.9f, 0.9f);
        screen.informationText = "No internet connection";
        // The noConnection script sits on an object of its own, apart from NoConnectionScreenUI.
        Make("NoConnection", typeof(noConnection));
    }
}
