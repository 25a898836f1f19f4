/// <summary>
/// Three independent download-state enums in which same-named members differ in value; for example,
/// DOWNLOADED is 2, then 3.
/// </summary>
public enum DLCManager_DownloadState
{
	DEFAULT,
	DOWNLOADING,
	DOWNLOADED,
	DOWNLOADED_WITH_ERROR,
	SAVED
};

public enum DLC_DownloadStatus
{
	NOT_YET_DOWNLOAD,
	DOWNLOADING,
	DOWNLOAD_ERROR,
	DOWNLOADED,
	SAVED
};

public enum DownloadState
{
	NOT_YET_DOWNLOAD,
	DOWNLOADING,
	DOWNLOADED,
	DOWNLOAD_ERROR
};
