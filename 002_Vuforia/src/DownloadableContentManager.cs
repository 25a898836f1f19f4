/*
 * Runs a set of DownloadableContent downloads in parallel and tracks them as one job.
 * StartDownloadAllByParallel sums the estimated sizes and starts each item's coroutine. Update
 * then polls every item, computes size-weighted progress, and moves the state from DOWNLOADING to
 * DOWNLOADED_WITH_ERROR or DOWNLOADED. From DOWNLOADED it moves to SAVED once every auto-saving
 * item reports SAVED.
 */
using UnityEngine;
using System.Collections.Generic;

public class DownloadableContentManager : MonoBehaviour 
{
	private List<DownloadableContent> mDLCs;


	public DLCManager_DownloadState mDLC_DownloadStatus;
	public float TotalEstimatedSize = 0f;
	public float DownloadProgress = 0f;

	// Use this for initialization
	void Start () 
	{
		Initiate();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( mDLC_DownloadStatus == DLCManager_DownloadState.DOWNLOADING)
		{
			bool isAllDone = true;
			bool containedError = false;
			float currentProgress = 0f;

			foreach(DownloadableContent dlc in mDLCs)
			{

				// Each item's progress is weighted by its share of the total size. With 30 MB at
				// 0.5 and 10 MB finished, out of 40 MB, the result is 0.5*30/40 + 1*10/40 = 0.625.
				// Downloader is already set, because a coroutine runs up to its first yield inside
				// StartCoroutine.
				currentProgress += dlc.Downloader.progress * dlc.EstimatedSize_MB / TotalEstimatedSize;

				if(dlc.DownloadStatus == DLC_DownloadStatus.DOWNLOAD_ERROR)
				{
					Debug.Log(dlc.FileName + " Error");
					containedError = true;
					continue;
				}
				if(dlc.DownloadStatus != DLC_DownloadStatus.DOWNLOADED)
				{
					isAllDone = false;
				}
				else
				{
				
				}
			}

			DownloadProgress = currentProgress;

			if(containedError)
			{
					// A single failed item ends polling for the whole set, because the state
					// leaves DOWNLOADING.
					mDLC_DownloadStatus = DLCManager_DownloadState.DOWNLOADED_WITH_ERROR;
			}
			else if(isAllDone)
			{	
					
					mDLC_DownloadStatus = DLCManager_DownloadState.DOWNLOADED;
					DownloadProgress = 1f;	

					foreach(DownloadableContent dlc in mDLCs)
					{
						dlc.DisposeDownloader();
					}
					SaveAllDownloadedFiles();
					Debug.Log("All Files Downloaded");
			}
		}
		else if(mDLC_DownloadStatus == DLCManager_DownloadState.DOWNLOADED)
		{
			bool isAllSaved = true;

			foreach(DownloadableContent dlc in mDLCs)
			{
				if( dlc.DownloadStatus != DLC_DownloadStatus.SAVED && dlc.AutoSave)
				{
					isAllSaved = false;
					break;
				}
			}

			if( isAllSaved )
			{
				mDLC_DownloadStatus = DLCManager_DownloadState.SAVED;
				Debug.Log("All Files Saved");
			}
			
		}

	}

	void OnGUI(){ 
	}
		
	public void AddNewDLC(DownloadableContent newDLC)
	{
		Initiate();
		mDLCs.Add(newDLC);
	}

	public void StartDownloadAllByParallel()
	{
		

		mDLC_DownloadStatus = DLCManager_DownloadState.DOWNLOADING;

		TotalEstimatedSize = 0f;
		foreach(DownloadableContent dlc in mDLCs)
		{
			TotalEstimatedSize += dlc.EstimatedSize_MB;
			StartCoroutine(dlc.IStartDownload());
		}
	}

	public void StartDownloadAllByQueue()
	{
		
	}


	public void SaveAllDownloadedFiles()
	{
		foreach(DownloadableContent dlc in mDLCs)
		{
			if(dlc.AutoSave)
			{
				dlc.SaveDownloadedFile();
			}
		}
	}

	private void Initiate()
	{
		// Creating the list lazily lets AddNewDLC run before Start without the list being replaced
		// afterwards.
		if(mDLCs == null)
		{
			mDLCs = new List<DownloadableContent>();
			mDLC_DownloadStatus = DLCManager_DownloadState.DEFAULT;
		}
	}
}
