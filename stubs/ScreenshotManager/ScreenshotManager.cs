// Stand-in for the screenshot-to-gallery plug-in: the phone's photo gallery is the folder
// Application.persistentDataPath + "/Gallery/<album>/". Each save prints the path it wrote.
// The callback flag asks the plug-in for its finished-saving event; no caller listens, so it is
// accepted and not used.
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
    // Captures the screen at the end of the frame and saves it as <fileName>_<n>.png in the album.
    public static IEnumerator Save(string fileName, string albumName, bool callback)
    {
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        Write(GalleryPath(albumName, fileName, ".png"), texture.EncodeToPNG());
    }

    // Copies an image file that already exists into the gallery.
    public static IEnumerator SaveExisting(string filePath, bool callback)
    {
        yield return null;

        string name = Path.GetFileNameWithoutExtension(filePath);
        Write(GalleryPath("", name, Path.GetExtension(filePath)), File.ReadAllBytes(filePath));
    }

    // The first free name: <album>/<name>_1.png, <album>/<name>_2.png, ...
    private static string GalleryPath(string albumName, string fileName, string extension)
    {
        string folder = Path.Combine(Application.persistentDataPath, "Gallery", albumName);
        Directory.CreateDirectory(folder);
        int n = 1;
        while (File.Exists(Path.Combine(folder, fileName + "_" + n + extension)))
        {
            n++;
        }
        return Path.Combine(folder, fileName + "_" + n + extension);
    }

    private static void Write(string path, byte[] bytes)
    {
        File.WriteAllBytes(path, bytes);
        Debug.Log("Gallery saved " + path);
    }
}
