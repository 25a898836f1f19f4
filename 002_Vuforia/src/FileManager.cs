using UnityEngine;
using System.IO;
using System;

public class FileManager
{
    private const string mDatabaseCode = "0";
    private const string mAdsCode = "1";
    /// <summary>
    /// Unlike the other codes this one can change, through ContentVersionCode. The versioned URL
    /// getters read it on every call, so changing it redirects XmlURL, DataSetsURL and
    /// HuntGamesDataJsonURL at once.
    /// </summary>
    private static string mContentVersionCode = "1.0.0";
    private const string mAppVersionCode = "0.0.1";
    private const string mStructureCode = "1.0.5";
    private const string mHuntGamesCode = "1";

    private const string mDomainURL = "http://content.example/travelar/database/";
    private const string mContentURL = "contents";
    private const string mXMLURL = "xmls";
    private const string mDataSetURL = "datasets";
    private const string mHuntGamesURL = "huntgames";
    private const string mAdsURL = "ads";
    private const string mAppVersionURL = "version";
    private const string mVoucherURL = "voucher";

    public const string CheckUserURL = "http://vouchers.example/api/v1/check";
    public const string RetrieveVoucherURL = "http://vouchers.example/api/v1/retrieve";
    public const string VoucherDBMainURL = "http://vouchers.example/";
    public const string DownloadAppURL = "http://download.example/download.html"; 

    private static string mAndroidAppVersionFileName = "AndroidAppVersion.txt";
    private static string mIOSAppVersionFileName = "IOSAppVersion.txt";
    private static string mContentVersionFileName = "content_version.txt";
    private static string mContentXMLFileName = "info.xml";
    private static string mDataset01DataFileName = "travelar01.dat";
    private static string mDataset01XMLFileName = "travelar01.xml";
    private static string mDataset02DataFileName = "travelar02.dat";
    private static string mDataset02XMLFileName = "travelar02.xml";
    private static string mAdsJSONFileName = "ads_banners.json";
    private static string mVouchersJSONFileName = "vouchers.json";
    public const string HuntGamesDataJsonFile = "huntgames.json";
    public const string PlayerDataJsonFile = "playerdata.json";

    private static string mDataFolder = "Data";
    private static string mIconFolder = "Icon";
    private static string mQcarFolder = "QCAR";
    private static string mVideoFolder = "Video";

    /// <summary>
    /// Starts true; inside the class only the IsUpToDate setter changes it.
    /// </summary>
    private static bool mIsUpToDate = true; 

    public static string AppVersionCode
    {
        get { return mAppVersionCode; }
    }
        
    public static string ContentVersionCode
    {
        get { return mContentVersionCode; }
        set { mContentVersionCode = value; }
    }

    public static bool IsUpToDate
    {
        get{ return mIsUpToDate;}
        set{ mIsUpToDate = value; }
    }

    public static string DomainURL
    {
        get { return mDomainURL; }
    }

    public static string XmlURL
    {
        get
        {
            // With the codes above this yields DomainURL followed by contents/0/1.0.5/1.0.0/xmls;
            // the trailing slash of DomainURL folds into a single separator.
            return AppendPathString(new string[] { DomainURL, mContentURL, mDatabaseCode, mStructureCode, mContentVersionCode, mXMLURL });
        }
    }

    public static string DataSetsURL
    {
        get
        {
            return AppendPathString(new string[] { DomainURL, mContentURL, mDatabaseCode, mStructureCode, mContentVersionCode, mDataSetURL });
        }
    }

    public static string HuntGamesDataJsonURL
    {
        get
        {
            // Shares the versioned prefix with XmlURL and DataSetsURL and differs only in its last
            // segment.
            return AppendPathString(new string[] { DomainURL, mContentURL, mDatabaseCode, mStructureCode, mContentVersionCode, mHuntGamesURL });
        }
    }

    public static string AppVersionURL
    {
        get
        {
            return AppendPathString(new string[] { DomainURL, mAppVersionURL});
        }
    }
        
    public static string ContentVersionURL
    {
        get
        {
            // Stops at the structure code, before the content version segment, so this URL does
            // not depend on ContentVersionCode.
            return AppendPathString(new string[] { DomainURL, mContentURL, mDatabaseCode, mStructureCode});
        }
    }

    public static string AdsJSONURL
    {
        get
        {
            return AppendPathString(new string[] { DomainURL, mAdsURL, mAdsCode });
        }
    }

    public static string VoucherJSONURL
    {
        get
        {
            return AppendPathString(DomainURL, mVoucherURL);
        }
    }


    public static string AppVersionFileName
    {
        get { return Application.platform == RuntimePlatform.IPhonePlayer ? mIOSAppVersionFileName : mAndroidAppVersionFileName; }
    }

    public static string ContentVersionFileName
    {
        get { return mContentVersionFileName; }
    }

    public static string ContentXMLFileName
    {
        get { return mContentXMLFileName;}
    }

    public static string Dataset01DataFileName
    {
        get { return mDataset01DataFileName; }
    }

    public static string Dataset01XMLFileName
    {
        get { return mDataset01XMLFileName; }
    }

    public static string Dataset02DataFileName
    {
        get { return mDataset02DataFileName; }
    }

    public static string Dataset02XMLFileName
    {
        get { return mDataset02XMLFileName; }
    }

    public static string AdsJSONFileName
    {
        get { return mAdsJSONFileName;}
    }

    public static string VouchersJSONFileName
    {
        get { return mVouchersJSONFileName; }
    }

    public static string RootFolderPath
    {
        get { return Application.persistentDataPath; } 
    }

    public static string StreamingAssetsFolderPath
    {
        get 
        {
            if(Application.platform == RuntimePlatform.WindowsEditor)
            {
                return "file://" +  Application.streamingAssetsPath;
            }
            else
            {
                return Application.streamingAssetsPath;
            }
        }
    }

    public static string StreamingAssetsQcarFolderPath
    {
        get{ return StreamingAssetsFolderPath;}
    }
        

    public static string DataFolderPath
    {
        // This is the persistent root itself, not a subfolder, so downloaded XML and JSON files
        // land directly there, where ClearCache deletes top-level files.
        get { return RootFolderPath; }
    }

    public static string IconFolderPath
    {
        get { return AppendPathString(RootFolderPath, mIconFolder); }
    }

    public static string VideoFolderPath
    {
        // Videos live in a subfolder; HistoryUI lists it, and ClearCache leaves it alone because
        // it scans only top-level files.
        get { return AppendPathString(RootFolderPath, mVideoFolder); }
    }

    public static string ContentXMLFilePath
    {
        get { return AppendPathString(DataFolderPath, ContentXMLFileName); }
    }

    public static string Dataset01XMLFilePath
    {
        get { return AppendPathString(DataFolderPath, Dataset01XMLFileName); }
    }

    public static string Dataset02XMLFilePath
    {
        get { return AppendPathString(DataFolderPath, Dataset02XMLFileName); }
    }

    public static string InternalDataset01XMLFilePath
    {
        get { return AppendPathString(StreamingAssetsQcarFolderPath, Dataset01XMLFileName);}
    }
        
    public static string InternalDataset01DataFilePath
    {
        get { return AppendPathString(StreamingAssetsQcarFolderPath, Dataset01DataFileName);}
    }

    public static string InternalDataset02XMLFilePath
    {
        get { return AppendPathString(StreamingAssetsQcarFolderPath, Dataset02XMLFileName);}
    }

    public static string InternalDataset02DataFilePath
    {
        get { return AppendPathString(StreamingAssetsQcarFolderPath, Dataset02DataFileName);}
    }

    public static string InternalContentXMLFilePath
    {
        get{ return AppendPathString(StreamingAssetsFolderPath, ContentXMLFileName);}
    }

    /// <summary>
    /// Joins two segments with exactly one slash by trimming trailing slashes from the first and
    /// leading slashes from the second, e.g. "a//" and "/b" give "a/b". Both inputs must contain a
    /// non-slash character, because the loops index the last and first characters and an empty
    /// string makes that lookup throw.
    /// </summary>
    public static string AppendPathString(string firstString, string secondString)
    {
        while(firstString[firstString.Length-1] == '/')
        {
            firstString = firstString.Remove(firstString.Length-1);
        }

        while(secondString[0] == '/')
        {
            secondString = secondString.Substring(1, secondString.Length-1);
        }

        return firstString + '/' + secondString;
    }

    public static string AppendPathString(string[] strs)
    {
        // A single segment is returned untouched, so its slashes are not trimmed; an empty array
        // gives string.Empty.
        if(strs.Length == 1)
        {
            return strs[0];
        }

        if(strs.Length < 1)
        {
            return string.Empty; 
        }

        string finalString = strs[0]; 

        // Folds left, joining the path so far with each next segment, e.g. {"x/", "y", "/z"} gives
        // "x/y" and then "x/y/z".
        for(int i = 1; i < strs.Length; i++)
        {
            finalString = AppendPathString(finalString, strs[i]);
        }

        return finalString;
    }

    public static string LoadTxtFile(string filePath)
    {
        Debug.Log("Loading Text file at: " + filePath);
        if(File.Exists(filePath))
        {
            StreamReader fileReader = new StreamReader(filePath);
            string fileContent = fileReader.ReadToEnd();
            fileReader.Close();
            return fileContent;
        }
        else
        {
            Debug.Log("File1 not exists at: " + filePath);
            if(filePath.StartsWith("file://"))
                return LoadTxtFile(filePath.Substring(7)); 
            else
                return null;

        }
    }

    public static void RemoveFile(string filePath)
    {
        // A missing file is ignored, so removing the same path twice does nothing the second time.
        if(File.Exists(filePath))
        {
            File.Delete(filePath);
        }
    }
}
