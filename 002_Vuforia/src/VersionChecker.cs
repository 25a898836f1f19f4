using UnityEngine;

public class VersionChecker{

    /// <summary>
    /// Check the current version is the latest version.
    /// </summary>
    /// <param name="currentVersion">Current version.</param>
    /// <param name="latestVersion">Latest version.</param>
    /// <returns><c>false</c>, if is lower than the latest version <c>true</c> otherwise.</returns>
    public static bool IsUpToDated(string currentVersion, string latestVersion)
    {
        Debug.Log("Current: " + currentVersion);
        Debug.Log("Latest : " + latestVersion);

        //Split
        string[] current = currentVersion.Split('.');
        string[] latest = latestVersion.Split('.');

        for (int i = 0; i < latest.Length; i++)
        {
            int nowCurrent = i < current.Length ? System.Convert.ToInt16(current[i]) : 0;
            int nowLatest = System.Convert.ToInt16(latest[i]);

            if (nowCurrent < nowLatest)
            {
                return false;
            }else if (nowCurrent > nowLatest){
                return true; //need not to check further easier.
            }
        }
        return true;
    }

    /// <summary>
    /// Check the latest version.
    /// </summary>
    /// <returns>The index of the latest version string.</returns>
    public static int CheckLatest(string[] versionStrings)
    {
        int last = 0;

        for (int i = 0; i < versionStrings.Length - 1; i ++)
        {
            if (!IsUpToDated(versionStrings[last], versionStrings[i + 1]))
            {
                last = i + 1;
            }
        }
        return last;
    }
}
