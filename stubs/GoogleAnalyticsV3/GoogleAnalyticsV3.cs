// Stand-in for the Google Analytics v3 plug-in's component: prints what it is told.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public string bundleVersion;

    public void initGA()
    {
        Debug.Log("GA init version " + bundleVersion);
    }

    public void LogScreen(string title)
    {
        Debug.Log("GA screen " + title);
    }
}
