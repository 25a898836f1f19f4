/*
 * Sets up Vuforia image tracking at start. It loads the content XML into a static XmlDocument and
 * loads two data set files from absolute paths. It then prepares each new trackable with handler
 * components, adds videos, 3D models, links and icon buttons under each tagged target, and
 * activates the first data set. FirstInit runs from Start and again every frame from Update until
 * it reaches its end without an exception. AttachContentToTrackables must run before
 * AttachButtons, because it adds the tag and the TrackableEventHandlerVideos component that
 * AttachButtons relies on.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;

using System.Collections;
using System.Collections.Generic;
using Vuforia;

public class LoadSwapDb : MonoBehaviour {
	/// <summary>
	/// Data sets reported by the tracker, in enumeration order; index 0 is the one activated at
	/// startup.
	/// </summary>
	private DataSet[] mDataSets;
	private bool dataset1 = false;
	private bool dataset2 = false;
	/// <summary>
	/// Public and static, so it outlives this instance; each FirstInit run replaces it with a fresh
	/// document.
	/// </summary>
	public static XmlDocument xmlread = null;
	bool status;
	bool mDataSetsLoaded;
	static int number=0;
	int counter = 0;
	string[] datasetname;
	public GameObject video;
	/// <summary>
	/// Set only when FirstInit reaches its end; Update keeps retrying while this is false.
	/// </summary>
	bool mIsInitialized = false;



	void Start () {
		FirstInit ();
	}

	void FirstInit()
	{
		// Any exception is logged and leaves mIsInitialized false. Update then calls FirstInit
		// again next frame; the data sets and their content are loaded by the first run only.
		try {
			ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();

			
			// Get the data sets
			IEnumerable<DataSet> datasets = objectTracker.GetDataSets();
			// Two slots only: the loop below expects at most two data sets, and a third would
			// index past the end and throw into the catch.
			datasetname = new string[2];
			mDataSets = new DataSet[2];
			LoadSwapDb.number = 0;
			
			xmlread = new XmlDocument();
			
			//get the content in xml and process it.
			xmlread.Load(FileManager.ContentXMLFilePath);
			
			//load dataset xmls, once: a retry after a later failure goes on with what was loaded.
			if(!mDataSetsLoaded)
			{
				mDataSetsLoaded = true;
				LoadDataSet(FileManager.Dataset01XMLFilePath, QCARUnity.StorageType.STORAGE_ABSOLUTE);
				// LoadDataSet reports a missing or unloadable file through its return value and a log
				// message; FirstInit continues either way.
				LoadDataSet(FileManager.Dataset02XMLFilePath, QCARUnity.StorageType.STORAGE_ABSOLUTE);
				// Runs after both loads, since it only builds content for targets that
				// AttachContentToTrackables has already tagged.
				AttachButtons();
			}
			status= true;
			
			//store the dataset so that can be activated later
			int i=0;
			foreach (DataSet data in datasets)
			{
				
				mDataSets[i] = data;
				
				// Both branches store the last '/'-separated part of the path, so a path ending in
				// "/Set01.xml" gives "Set01.xml".
				if(i==0)
				{
					string[] pathParts = data.Path.Split('/');
					datasetname[i] = pathParts[pathParts.Length-1];
				}
				if(i==1)
				{
					string[] pathParts = data.Path.Split('/');
					datasetname[i] = pathParts[pathParts.Length-1];
				}
			
				
				i++;
			}
			
			//init to the first dataset.
			mIsInitialized = true;
			// Activates only the first enumerated data set; any other loaded set stays inactive.
			activate(mDataSets[0]);
			dataset1 = true;
			Debug.Log ("Initialized");
			
			
		}
		catch (System.Exception e) {
			UnityEngine.Debug.Log("FirstInit Failed: " + e.Message);
		}
	}

	// Update is called once per frame
	void Update () {
		if (!mIsInitialized) {
			UnityEngine.Debug.Log("Not Yet Initialized");
			FirstInit ();
			return;
		}
	}

	/// <summary>
	/// Creates a new data set on the object tracker and loads the file into it. Returns false
	/// without attaching content when the file is absent or fails to load, and returns true after
	/// AttachContentToTrackables has processed the new set.
	/// </summary>
	private bool LoadDataSet(string dataSetPath, QCARUnity.StorageType storageType)
	{
		// Check if the data set exists
		if(!DataSet.Exists(dataSetPath, storageType))
		{
			Debug.LogError("Data set " + dataSetPath + " does not exist.");
			return false;
		}
		Debug.Log ("Data set exits" + dataSetPath);

		// Create the data set
		ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		
		DataSet newDataSet = objectTracker.CreateDataSet();
		
		// Load the data set from storage
		if(!newDataSet.Load(dataSetPath, storageType))
		{
			Debug.LogError("Failed to load data set " + dataSetPath + ".");
			return false;
		}
		Debug.Log ("Succeed load data set" + dataSetPath);
		AttachContentToTrackables(newDataSet);
		return true;
	}






	/// <summary>
	/// Walks every trackable behaviour known to the state manager and handles only those that
	/// belong to this data set. A placeholder still named "New Game Object" is renamed to its
	/// trackable name, tagged, and given TrackableEventHandlerVideos and GetInfoXml. An object that
	/// already carries TrackableEventHandlerCustom only has its child video reloaded.
	/// </summary>
	void AttachContentToTrackables(DataSet dataSet)
	{
		IEnumerable<TrackableBehaviour> tbs = TrackerManager.Instance.GetStateManager()
			.GetTrackableBehaviours();
		foreach (TrackableBehaviour tb in tbs)
		{
			if(dataSet.Contains(tb.Trackable))
			{
				//check whether the prefab is  filled with something or not
				if(tb.gameObject.name=="New Game Object")
				{
					//if it is not filled, set parameter up
					GameObject TargetObject = tb.gameObject;
					//Add the script so that the object can be tracked
					TrackableEventHandlerVideos t = TargetObject.AddComponent<TrackableEventHandlerVideos>();
					
					//CHANGE THE NAME
					TargetObject.name = tb.TrackableName;
					// AttachButtons selects targets by this tag.
					TargetObject.tag = "Image Target";
					//get information from xml
					TargetObject.AddComponent<GetInfoXml>().run();
					GetInfoXml.information xmldetail = GetInfoXml.getinfo(tb.TrackableName);

					// Hunt settings are copied onto the handler only for hunt content; other
					// targets keep the handler's defaults.
					if (xmldetail.IsHuntContent == true)
					{
						t.isHuntContent = xmldetail.IsHuntContent;
						t.InvalidVideoURL = xmldetail.video.InvalidUrl;
						t.ValidVideoURL = xmldetail.video.Path;
					}

					
				}else{
						
					//if its filled, change its parameter
					if(tb.GetComponent<TrackableEventHandlerCustom>() != null)
					{
						//load the parameter from xml/.
						tb.GetComponentInChildren<VideoPlaybackBehaviour>().run();
					}

				}

			}
		}



		
	}
	
	/// <summary>
	/// Builds the visible content for each target tagged "Image Target" from its XML entry. Only
	/// one main content kind is used, in this priority: video, then 3D model, then URL. Icon
	/// buttons and the voucher button are added whichever kind is chosen, and every trackable,
	/// tagged or not, is activated at the end.
	/// </summary>
	void AttachButtons()
	{
		IEnumerable<TrackableBehaviour> tbs = TrackerManager.Instance.GetStateManager()
			.GetTrackableBehaviours();

		//read each trackables from the xml and setup each trackabes accordingly with the info given in the xml.
		foreach (TrackableBehaviour tb in tbs)
		{
			if(tb.gameObject.tag == "Image Target")
			{
				GetInfoXml.information Info = GetInfoXml.getinfo(tb.TrackableName);
				Debug.Log(tb.TrackableName);

				if (tb.TrackableName == "evvato_namecard") {
					print ("here ");
				}
				//check if it has any video playback
				if(Info.video.Path != null)
				{
					Debug.Log(Info.video.Path);
					GameObject videoObject = (GameObject)UnityEngine.Object.Instantiate(video, new Vector3(0,0,0), Quaternion.identity);
					videoObject.transform.parent = tb.gameObject.transform;
					string[] lp = Info.video.localposition.Split(',');
					string[] ls = Info.video.localscale.Split(',');
					videoObject.transform.localPosition = new Vector3((float)Convert.ToDouble(lp[0], CultureInfo.InvariantCulture),(float)Convert.ToDouble(lp[1], CultureInfo.InvariantCulture),(float)Convert.ToDouble(lp[2], CultureInfo.InvariantCulture));
					videoObject.transform.localScale =  new Vector3((float)Convert.ToDouble(ls[0], CultureInfo.InvariantCulture),(float)Convert.ToDouble(ls[1], CultureInfo.InvariantCulture),(float)Convert.ToDouble(ls[2], CultureInfo.InvariantCulture));
					// The same half-turn about Y is applied to every video, whatever the XML says.
					videoObject.transform.localRotation = Quaternion.Euler (0f, 180f, 0f); 

					videoObject.GetComponent<VideoPlaybackBehaviour>().m_path = Info.video.Path;
					videoObject.gameObject.SetActive(true);
					videoObject.GetComponent<VideoPlaybackBehaviour>().gameObject.SetActive(true);
				}else if(Info.modelObject.name != null)
				{
					// Disables the video handler added in AttachContentToTrackables, so only the
					// TrackableEventHandler added below reacts for model targets.
					TrackableEventHandlerVideos t = tb.gameObject.GetComponent<TrackableEventHandlerVideos>();
					t.enabled = false;
					// AR3DObjectManager must be on the same GameObject as this script; its
					// ARObjects are searched by the model name from the XML.
					AR3DObjectManager ManagerScript = GetComponent<AR3DObjectManager>();
					// All four model fields are required; if any is missing, the video handler
					// stays disabled and no model is attached.
					if(Info.modelObject.name != null && Info.modelObject.localposition != null && Info.modelObject.localscale != null && Info.modelObject.localrotation != null)
					{
						GameObject gameObj = System.Array.Find(ManagerScript.ARObjects, i => i.name == Info.modelObject.name);
						if (gameObj != null)
						{
							// The scene object itself is moved under the target, so a model name
							// shared by two targets ends up under the last one processed.
							gameObj.transform.SetParent(tb.gameObject.transform);
							TrackableEventHandler modelHandler  = tb.gameObject.AddComponent<TrackableEventHandler> ();
							// The model must carry ReadyForAudio, whose FoundAudio is passed to
							// the handler.
							modelHandler.mFoundAudio = gameObj.GetComponent<ReadyForAudio>().FoundAudio;
							string[] lp = Info.modelObject.localposition.Split(',');
							string [] ls = Info.modelObject.localscale.Split(',');
							string [] lr = Info.modelObject.localrotation.Split(',');
							// Unlike the video branch, the transform is stored on the handler
							// rather than applied to the model here; rotation is read as Euler
							// degrees x,y,z.
							modelHandler.localPosition = new Vector3((float)Convert.ToDouble(lp[0], CultureInfo.InvariantCulture),(float)Convert.ToDouble(lp[1], CultureInfo.InvariantCulture),(float)Convert.ToDouble(lp[2], CultureInfo.InvariantCulture));
							modelHandler.localScale = new Vector3((float)Convert.ToDouble(ls[0], CultureInfo.InvariantCulture),(float)Convert.ToDouble(ls[1], CultureInfo.InvariantCulture),(float)Convert.ToDouble(ls[2], CultureInfo.InvariantCulture));
							modelHandler.localRotation = Quaternion.Euler((float)Convert.ToDouble(lr[0], CultureInfo.InvariantCulture),(float)Convert.ToDouble(lr[1], CultureInfo.InvariantCulture),(float)Convert.ToDouble(lr[2], CultureInfo.InvariantCulture));
							modelHandler.AR3DObject = gameObj;
						}
					}

				}else if(Info.URL !=null)
				{
					TrackableEventHandlerVideos t = tb.gameObject.GetComponent<TrackableEventHandlerVideos>();
					t.enabled = false;
					// A URL target gets a TrackableEventHandler carrying the URL, again with the
					// video handler disabled.
					TrackableEventHandler urlHandler  = tb.gameObject.AddComponent<TrackableEventHandler> ();
					urlHandler.URL = Info.URL;
				}


				if(Info.Buttons!=null)
				{
					//instantiate the buttons in xml that was given
					for(int i=0;i<Info.Buttons.Count;i++)
					{
						if(Info.Buttons[i].btnname=="Email")
						{
							GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);

							cylinder.name = "Email";
							cylinder.transform.parent = tb.gameObject.transform;
							cylinder.AddComponent<GetString>().urlstring = Info.Buttons[i].str;
							cylinder.AddComponent < SelectIcon>().ICon = Info.Buttons[i].IconPath;
							cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
						}
						
						if(Info.Buttons[i].btnname=="Web")
						{
							GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
							cylinder.name = "Web";
							cylinder.transform.parent = tb.gameObject.transform;
							
							cylinder.AddComponent<GetString>().urlstring = Info.Buttons[i].str;
							
							cylinder.AddComponent < SelectIcon>().ICon = Info.Buttons[i].IconPath;
							cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
						}
						
						if(Info.Buttons[i].btnname=="Phone")
						{
							GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
							
							cylinder.name = "Phone";
							cylinder.transform.parent = tb.gameObject.transform;
							cylinder.AddComponent<GetString>().urlstring = Info.Buttons[i].str;
							
							cylinder.AddComponent < SelectIcon>().ICon = Info.Buttons[i].IconPath;
							cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
						}
						
						if(Info.Buttons[i].btnname=="Pdf")
						{
							GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
							
							cylinder.name = "Pdf";
							cylinder.transform.parent = tb.gameObject.transform;
							cylinder.AddComponent<GetString>().urlstring = Info.Buttons[i].str;
							
							cylinder.AddComponent < SelectIcon>().ICon = Info.Buttons[i].IconPath;
							cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
						}
						if(Info.Buttons[i].btnname=="Extra")
						{
							GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
							
							cylinder.name = "Extra";
							cylinder.transform.parent = tb.gameObject.transform;
							cylinder.AddComponent<GetString>().urlstring = Info.Buttons[i].str;
							
							cylinder.AddComponent < SelectIcon>().ICon = Info.Buttons[i].IconPath;
							cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
						}
						if(Info.Buttons[i].btnname=="Map")
						{
							GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
							
							cylinder.name = "Map";
							cylinder.transform.parent = tb.gameObject.transform;
							cylinder.AddComponent<GetString>().urlstring = Info.Buttons[i].str;
							
							cylinder.AddComponent < SelectIcon>().ICon = Info.Buttons[i].IconPath;
							cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
						}
						if(Info.Buttons[i].btnname=="Facebook")
						{
							GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
							cylinder.name = "Facebook";
							cylinder.transform.parent = tb.gameObject.transform;
							
							cylinder.AddComponent<GetString>().urlstring = Info.Buttons[i].str;
							
							cylinder.AddComponent < SelectIcon>().ICon = Info.Buttons[i].IconPath;
							cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
						}
					}
				}

				// The voucher button uses the VIEW_VOUCHER constant as both its name and its icon,
				// with an empty string as its payload.
				if (Info.IsViewVoucher) 
				{
					GameObject cylinder = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
					cylinder.name = GetInfoXml.VIEW_VOUCHER;
					cylinder.transform.parent = tb.gameObject.transform;
					
					cylinder.AddComponent<GetString>().urlstring = string.Empty;
					
					cylinder.AddComponent < SelectIcon>().ICon = GetInfoXml.VIEW_VOUCHER;
					cylinder.transform.parent = tb.GetComponent<TrackableBehaviour>().transform;
				}
				// Placed after the button loops, so by the time RepositionBtn.run executes, this
				// target's button cylinders are already its children.
				if(Info.video.Path != null)
				{
					tb.GetComponentInChildren<VideoPlaybackBehaviour>().run();
					tb.gameObject.AddComponent<RepositionBtn>().run();
				}

			}
			// Runs for every trackable, including ones without the tag.
			tb.gameObject.SetActive(true);
			
		}
	}

	/// <summary>
	/// The tracker is stopped while the active data set changes and restarted so detection resumes
	/// with the new set.
	/// </summary>
	void activate(DataSet dataset)
	{
		ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		
		objectTracker.Stop();  // stop tracker so that we can add new dataset
		
		objectTracker.ActivateDataSet(dataset);
		
		objectTracker.Start(); // start tracker so that the dataset can be detected.
	}
	/// <summary>
	/// Disables the ConnectingText instance, then destroys each trackable's GameObject, together
	/// with one SelectIcon found anywhere in the scene per trackable.
	/// </summary>
	void OnDestroy()
	{
		ConnectingText.instance.Disable ();
		Destroy (this.gameObject);
		IEnumerable<TrackableBehaviour> tbs = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();
		foreach (TrackableBehaviour tb in tbs) {
			Destroy(GameObject.FindObjectOfType<SelectIcon>());
			Destroy(tb.gameObject);
		}
	}
		 

	/// <summary>
	/// Deactivates the given data set between a tracker stop and start, and returns the tracker's
	/// result for the deactivation.
	/// </summary>
	bool DestroyDataSet(DataSet dataSet)  
	{  
		ObjectTracker objectTracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
		
		objectTracker.Stop();  // stop tracker so that we can change the active dataset


		bool deactivated = objectTracker.DeactivateDataSet(dataSet);
		objectTracker.Start(); // start tracker so that the dataset can be detected.
		
		return deactivated;
	}
	
}
