/*
 * Builds, for each Vuforia target, a record of the content linked to it in the shared content XML,
 * and caches it for lookup. run is called on a GameObject that carries a TrackableBehaviour. It
 * walks every child of every resource element in LoadSwapDb.xmlread and finds the one with an
 * attribute equal to the trackable name. It turns that element's tagName children into an
 * information value with buttons, video and 3D-model placement, a link URL and hunt and voucher
 * flags. Records go into a static dictionary keyed by trackable name and shared by all instances;
 * getinfo reads them back, and the first record stored for a name is kept.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
public class GetInfoXml : MonoBehaviour
{
	private XmlDocument xmlread;
	private XmlNodeList nodes;
	private string[] videoname;
	private string[] videosplit;
	private int numb;
	private int num;
	private bool exist;
	private int Videover;
	private DirectoryInfo dir;

	/// <summary>
	/// Compared by value with a tagName's first attribute to set IsViewVoucher; because it is a
	/// static field rather than a constant, reassigning it changes which tag is recognised.
	/// </summary>
	public static string VIEW_VOUCHER = "ViewVoucher";
    /// <summary>
    /// One button per Email, Web, Phone, Pdf, Extra, Map or Facebook tag: btnname is the tag kind,
    /// and str and IconPath come from the Str and IconUrl children. They stay null when those
    /// children are absent or empty.
    /// </summary>
    public struct BtnInfo
	{
		public string btnname;
		public string str;
		public string IconPath;
	}

	/// <summary>
	/// Placement values are kept as the raw inner text of the XML elements; nothing here parses
	/// them into vectors.
	/// </summary>
	public struct ModelObject
	{
		public string name;
		public string localposition;
		public string localscale;
		public string localrotation;
	}

	/// <summary>
	/// Filled from a Video tag's Url, InvalidUrl and placement children, also as raw text.
	/// </summary>
	public struct VideoUrl
	{
		public string Path;
		public string InvalidUrl;
		public string localposition;
		public string localscale;
		public string localrotation;
	}

	/// <summary>
	/// Being a struct, it is copied into the dictionary and again out of getinfo, but Buttons is a
	/// list reference, so every copy shares the same list.
	/// </summary>
	public struct information
	{
		public bool Audio;
		public VideoUrl video;
		public bool IsHuntContent;
		public bool IsViewVoucher;
		public List<BtnInfo> Buttons;
		public ModelObject modelObject;
		public string URL;
	}

	/// <summary>
	/// Static, so records outlive scene loads and are shared by all instances; nothing here removes
	/// an entry.
	/// </summary>
	private static Dictionary<string,information> infoByTrackableName = new Dictionary<string,information>();

	/// <summary>
	/// On a miss TryGetValue leaves myinfo at its default, so callers get false flags, null strings
	/// and a null Buttons list instead of an exception.
	/// </summary>
	public static information getinfo(string trackablename)
	{
		information myinfo;
		if (infoByTrackableName.TryGetValue(trackablename,out myinfo))
		{
			return myinfo;
		}
		return myinfo;
	}
	
	public void run() 
	{
			// Reads the already loaded document on each call, so LoadSwapDb.xmlread must be set
			// before run, or this line throws.
			nodes = LoadSwapDb.xmlread.GetElementsByTagName("resource");
			foreach (XmlNode node in nodes) 
			{
				foreach (XmlNode child in node.ChildNodes)
				{
					// Any attribute of the child, whatever its name, can carry the trackable name.
					// Attributes is null for text or comment nodes, so every child of a resource
					// is expected to be an element.
					for (int i = 0 ;i < child.Attributes.Count ;i ++ )
					{

						if (child.Attributes[i].Value == this.GetComponent<Vuforia.TrackableBehaviour>().TrackableName)
						{
							// Skips a name already cached by an earlier run or by a second
							// matching attribute on the same element, since Dictionary.Add throws
							// on a duplicate key.
							if (!infoByTrackableName.ContainsKey (child.Attributes[i].Value)) 
							{


								information myinfo;
								myinfo = new information ();
								myinfo.IsHuntContent = false;
								myinfo.IsViewVoucher = false;
								// A fresh list is needed so the Add calls below never hit null;
								// the video and modelObject structs start with all fields null.
								myinfo.Buttons = new List<BtnInfo>(); 
								num = child.ChildNodes.Count;

								exist = true;
								for (int y = 0; y < child.ChildNodes.Count; y++) 
								{
									// Only tagName children are read, and their first attribute
									// alone decides the kind; unknown kinds are ignored. Example:
									// a tagName whose first attribute is Web, with Str "Visit" and
									// IconUrl "web.png", appends the button {Web, Visit, web.png}.
									if (child.ChildNodes[y].Name == "tagName")
									{

										if (child.ChildNodes[y].Attributes[0].Value == "Email")
										{
											BtnInfo mybtninfo;
											mybtninfo = new BtnInfo();
											mybtninfo.btnname = "Email";
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Str")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.str = element.InnerText;
													}
												}

												else if (element.Name == "IconUrl")
												{
														if (!String.IsNullOrEmpty(element.InnerText))
														{
															mybtninfo.IconPath = element.InnerText;
														}
												}
											}

											// Buttons are appended in document order, and a
											// repeated tag adds a second button.
											myinfo.Buttons.Add(mybtninfo);
									
										}

										else if (child.ChildNodes[y].Attributes[0].Value == "IsHuntContent")
										{
											// Flag tags need no children; the tag being present is
											// enough to set the flag.
											myinfo.IsHuntContent = true;
										}

										else if (child.ChildNodes[y].Attributes[0].Value == "Video")
										{

										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Url")
												{

													if (!String.IsNullOrEmpty(element.InnerText))
													{
														  // Assigning through myinfo.video works because
														  // myinfo is a local variable. A later Video tag
														  // overwrites only the fields it supplies with
														  // non-empty text.
														  myinfo.video.Path = element.InnerText;
													}
												}

												else if (element.Name == "InvalidUrl")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.video.InvalidUrl = element.InnerText;
													}
												}
												else if (element.Name == "localposition")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.video.localposition = element.InnerText;
													}
												}
												else if (element.Name == "localscale")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.video.localscale = element.InnerText;
													}
												}
												else if (element.Name == "localrotation")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.video.localrotation = element.InnerText;
													}
												}
											}
											
										}
		
								
										else if (child.ChildNodes[y].Attributes[0].Value == "Web")
										{
											
											BtnInfo mybtninfo;
											mybtninfo = new BtnInfo();
											mybtninfo.btnname = "Web";
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Str")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.str = element.InnerText;
													}
												}
												
												else if (element.Name == "IconUrl")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.IconPath = element.InnerText;
													}
												}
											}
											
											myinfo.Buttons.Add(mybtninfo);
										}



										else if (child.ChildNodes[y].Attributes[0].Value == "Phone")
										{
											
											BtnInfo mybtninfo;
											mybtninfo = new BtnInfo();
											mybtninfo.btnname = "Phone";
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Str")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.str = element.InnerText;
													}
												}
												
												else if (element.Name == "IconUrl")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.IconPath = element.InnerText;
													}
												}
											}
											
											myinfo.Buttons.Add(mybtninfo);
										}


										else if (child.ChildNodes[y].Attributes[0].Value == "Pdf")
										{
											
											BtnInfo mybtninfo;
											mybtninfo = new BtnInfo();
											mybtninfo.btnname = "Pdf";
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Str")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.str = element.InnerText;
													}
												}
												
												else if (element.Name == "IconUrl")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.IconPath = element.InnerText;
													}
												}
											}
											
											myinfo.Buttons.Add(mybtninfo);
										}


										else if (child.ChildNodes[y].Attributes[0].Value == "Extra")
										{
											
											BtnInfo mybtninfo;
											mybtninfo = new BtnInfo();
											mybtninfo.btnname = "Extra";
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Str")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.str = element.InnerText;
													}
												}
												
												else if (element.Name == "IconUrl")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.IconPath = element.InnerText;
													}
												}
											}
											
											myinfo.Buttons.Add(mybtninfo);
										}


										else if (child.ChildNodes[y].Attributes[0].Value == "Map")
										{
											
											BtnInfo mybtninfo;
											mybtninfo = new BtnInfo();
											mybtninfo.btnname = "Map";
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Str")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.str = element.InnerText;
													}
												}
												
												else if (element.Name == "IconUrl")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.IconPath = element.InnerText;
													}
												}
											}
											
											myinfo.Buttons.Add(mybtninfo);
										}


										else if (child.ChildNodes[y].Attributes[0].Value == "Facebook")
										{
											
											BtnInfo mybtninfo;
											mybtninfo = new BtnInfo();
											mybtninfo.btnname = "Facebook";
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "Str")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.str = element.InnerText;
													}
												}
												
												else if (element.Name == "IconUrl")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														mybtninfo.IconPath = element.InnerText;
													}
												}
											}
											
											myinfo.Buttons.Add(mybtninfo);
										}
								
										else if (child.ChildNodes[y].Attributes[0].Value == VIEW_VOUCHER)
										{
											myinfo.IsViewVoucher =true;	
										}
									
										else if (child.ChildNodes[y].Attributes[0].Value == "3DObject")
										{
										
											// Same rule as for Video: a later 3DObject tag
											// replaces only the fields it supplies with non-empty
											// text.
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												if (element.Name == "name")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.modelObject.name = element.InnerText;
													}
												}
												else if (element.Name == "localposition")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.modelObject.localposition = element.InnerText;
													}
												}
												else if (element.Name == "localscale")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.modelObject.localscale = element.InnerText;
													}
												}
												else if (element.Name == "localrotation")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.modelObject.localrotation = element.InnerText;
													}
												}
											}
											
										}
									
										else if (child.ChildNodes[y].Attributes[0].Value == "OpenLink")
									    {
										
											foreach (XmlNode element in child.ChildNodes[y].ChildNodes)
											{
												// With several OpenLink tags or Url children, the
												// last non-empty Url wins.
												if (element.Name == "Url")
												{
													if (!String.IsNullOrEmpty(element.InnerText))
													{
														myinfo.URL = element.InnerText;
													}
												}
												
											}
											
										}
									}

								}
								// Stored only after every tagName child is read, keyed by the
								// matched attribute value.
								infoByTrackableName.Add (child.Attributes[i].Value, myinfo);
                            
							}

						}
					
					}
				}
			
			}
	}



	void OnDestroy()
	{
		Debug.Log ("everything destroyed");
	}



	void Update () 
	{
	

	}

}
