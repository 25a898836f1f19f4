/*
 * Scenes of the content sync, the history page, the offline videos by country and the ads banner.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterContentScenes()
    {
        Host.RegisterScene("update", 1, BuildUpdate);
        Host.RegisterScene("history", -1, BuildHistory);
        Host.RegisterScene("main", -1, () => Make("CountriesManager", typeof(CountriesManager)));
        Host.RegisterScene("countries", -1, () => Make("CountriesUI", typeof(CountriesUI)));
        Host.RegisterScene("download", -1, BuildDownload);
        Host.RegisterScene("adsbanner", -1, () => AdsBannerObject());
    }

    static void BuildUpdate()
    {
        GameObject update = Make("ContentUpdate");
        update.AddComponent<ContentUpdate2>().m_MainMenuLogo = Art("logo", 512, 256);
        update.AddComponent<InitializeUI>().m_Spinner = Art("spinner", 64, 64);
    }

    /// <summary>The history page: version label, the panel the rows go under, the row prefab and Back.</summary>
    static void BuildHistory()
    {
        GameObject canvas = Canvas();
        HistoryUI history = Add<HistoryUI>("HistoryUI");
        history.m_ContentVersionText = UIText(canvas, "ContentVersion", "Content version ");
        history.m_ContentPanelObject = Panel(canvas, "ContentPanel");
        UIButton(canvas, "Back", history.GoToMain);
        Make("DeleteVideo", typeof(DeleteVideo));

        // The row prefab: its delete button calls the row's own DeleteSelf, so each copy deletes itself.
        GameObject row = new GameObject("VideoField");
        Text label = UIText(row, "Label", string.Empty);
        GameObject delete = new GameObject("Delete");
        delete.transform.SetParent(row.transform);
        Host.RegisterPrefab("VideoField", row);
        row.AddComponent<RectTransform>();
        HistoryVideo video = row.AddComponent<HistoryVideo>();
        video.VideoLabel = label;
        delete.AddComponent<RectTransform>();
        delete.AddComponent<Image>();
        video.DeleteButton = delete.AddComponent<Button>();
        video.DeleteButton.onClick.AddListener(video.DeleteSelf);
        history.m_VideoFieldObject = row;
    }

    static void BuildDownload()
    {
        Make("DownloadManager", typeof(DownloadManager));
        Make("DownloadUI").AddComponent<DownloadUI>().m_Spinner = Art("spinner", 64, 64);
    }

    /// <summary>
    /// The ads banner as a scene holds it. Its script shifts the inset by half the screen, so the
    /// object sits at the viewport centre and the strip shows along the bottom edge, centred.
    /// </summary>
    static GameObject AdsBannerObject()
    {
        GameObject banner = new GameObject("AdsBanner");
        banner.transform.position = new Vector3(0.5f, 0.5f, 0);
        banner.AddComponent<GUITexture>();
        banner.AddComponent<AdsBanner>();
        return banner;
    }
}
