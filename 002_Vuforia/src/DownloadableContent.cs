/*
 * Downloads one file with WWW, writes it beside its destination as a .temp file, then promotes it
 * to the final name. IStartDownload runs as a coroutine and moves DownloadStatus from DOWNLOADING
 * to either DOWNLOAD_ERROR or DOWNLOADED. SaveDownloadedFile swaps the temp file in and marks the
 * item SAVED.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;

public class DownloadableContent
{
	
	public DLC_DownloadStatus 		DownloadStatus;
	public string					FileName;
	public WWW						Downloader;
	public string					DownloadPath;
	public string					FilePath;
	public bool						IOSNoBackupFlag = true;
	public bool						SafeDownloadSavePath = false;

	public bool						SafeDownload = true;
	public bool						AutoSave = true;

	public string 					FullDownloadPath
	{
		get { return FileManager.AppendPathString(DownloadPath, FileName); }
	}

	public string 					FullFilePath
	{	
		get { return FileManager.AppendPathString(FilePath , FileName); }
	}

	public float					EstimatedSize_MB;
	
	
	private void SetIOSNoBackupFlag( string path )
	{
		if(IOSNoBackupFlag)
		{
		}
	}

	public IEnumerator IStartDownload()
	{
		DownloadStatus = DLC_DownloadStatus.DOWNLOADING;
		Downloader = new WWW(FullDownloadPath);
		yield return Downloader;
		if(Downloader.error != null)
		{
			Debug.Log("Download Error: " + Downloader.error + FullDownloadPath);
			DownloadStatus = DLC_DownloadStatus.DOWNLOAD_ERROR;			
		}
		else
		{
			Debug.Log("Download Succeed: " + FileName);

			string temp_filePath = FullFilePath + ".temp";
			
			if(!Directory.Exists(FilePath))
			{
				Directory.CreateDirectory(FilePath);
			}
			File.WriteAllBytes(temp_filePath, Downloader.bytes);

			if(AutoSave)
			{
				SaveDownloadedFile();
			}
			
			
			// This line runs after the auto-save, so the status ends as DOWNLOADED even when the
			// file is already in place. A later SaveDownloadedFile call, which sets SAVED even
			// when no temp file exists, moves it on.
			DownloadStatus = DLC_DownloadStatus.DOWNLOADED;
		}
	}
	
	public void DisposeDownloader()
	{
		Downloader.Dispose();
	}

	public void SaveDownloadedFile()
	{
		string temp_filePath = FullFilePath + ".temp";
		string backup_filePath = FullFilePath + ".bac";

		if( File.Exists(temp_filePath) )
		{
			if( File.Exists(FullFilePath) )
			{
				// File.Replace moves the temp file over the existing one and keeps the old file as
				// .bac, which is then deleted.
				File.Replace(temp_filePath, FullFilePath, backup_filePath);
				File.Delete(temp_filePath);
				File.Delete(backup_filePath);
			}
			else
			{
				File.Move(temp_filePath, FullFilePath);
			}
		}

		DownloadStatus = DLC_DownloadStatus.SAVED;
	}

	public void DeleteTempFile()
	{
		string temp_filePath = FullFilePath + ".temp";

		if( File.Exists(temp_filePath) )
		{
			File.Delete(temp_filePath);
		}
	}
}
