/*
 * Downloads the country list JSON when it starts and fills the static Countries list. It then
 * loads the "countries" scene if any country was parsed, or "main" if none was. When the download
 * or the parse fails, the embedded jsonstr3 list is used instead. SelectedCountry is an index into
 * Countries, and CountriesUI sets it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CountriesManager : MonoBehaviour {

	public static List<Country> Countries;
	/// <summary>
	/// -1 means no country has been chosen yet.
	/// </summary>
	public static int SelectedCountry = -1;
	private SimpleJSON.JSONArray mCountryJSONArray;




	/// <summary>
	/// Fallback country list used when the download fails or the "country_array" lookup throws.
	/// </summary>
	String jsonstr3 = "{\"country_array\": [ { \"name\": Malaysia,   \"alpha3\": MYS,  \"button\": ENGLISH,  \"video\": \"http://content.example/All_Videos/video_updates/MYS/all_video.json\"  }, { \"name\": Thailand,   \"alpha3\": THA,  \"button\": THAI,  \"video\": \"http://content.example/All_Videos/video_updates/THA/all_video.json\"  }, ]}";


	private string mCountriesJsonURL =  "http://content.example/All_Videos/video_updates/all_countries.json";

	// Use this for initialization
	void Start () {
		Countries = new List<Country>();

		StartCoroutine(DownloadJSON());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator DownloadJSON() {
		WWW www = new WWW(mCountriesJsonURL);
		yield return www;
		if(www.error != null) {
			Debug.Log("EvvatoDebug: Json Download Error: "+www.error); 
			ApplyJsonToClass(jsonstr3);
		} else {
			ApplyJsonToClass(www.text);	
		}
	}

	private void ApplyJsonToClass(string json_str) {
		SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(json_str);
		mCountryJSONArray = new SimpleJSON.JSONArray();
		// If reading "country_array" throws, the embedded list is parsed and used instead.
		try {
			mCountryJSONArray = node["country_array"].AsArray;
		} catch {
			Debug.Log("EvvatoDebug: Json Parse Error");
			node = SimpleJSON.JSON.Parse(jsonstr3);
			mCountryJSONArray = node["country_array"].AsArray;
		}

		if(mCountryJSONArray.Count > 0){

			for(int i=0; i<mCountryJSONArray.Count; i++) {
				// Each field's ToString value goes through ParseString, which drops the first and
				// last characters, removing the quotes around a string value.
				string name = ParseString(mCountryJSONArray[i]["name"].ToString());
				string alpha3 = ParseString(mCountryJSONArray[i]["alpha3"].ToString());
				string buttonstr = ParseString(mCountryJSONArray[i]["button"].ToString());
				string videojsonurl =  ParseString(mCountryJSONArray[i]["video"].ToString());
				Countries.Add(new Country(name, alpha3, buttonstr, videojsonurl));
			}

		}
		LogCountries();

		// An empty list, e.g. from a response with no countries, skips the language picker and
		// goes to "main".
		if(Countries.Count>0) {
			Application.LoadLevel("countries");
		} else {
			Application.LoadLevel("main");
		}
	}

	void LogCountries() {
		Debug.Log("Countries Length: "+Countries.Count);
		for(int i=0; i<Countries.Count; i++) {
			try {
				Debug.Log(Countries[i].Name+" "+Countries[i].Alpha3CodeaName+" "+Countries[i].ButtonString+" "+Countries[i].VideoJsonURL);
			} catch {
				Debug.Log("Error in LogCountries");
			}
		}
	}

	void LogJson(int i) {
		Debug.Log(mCountryJSONArray[i]["name"].ToString()+" "+mCountryJSONArray[i]["alpha3"].ToString()+" "+mCountryJSONArray[i]["button"].ToString()+" "+mCountryJSONArray[i]["video"].ToString());
	}

	/// <summary>
	/// Strips one character from each end, e.g. "\"MYS\"" becomes MYS; null or strings shorter than
	/// two characters give "-".
	/// </summary>
	private string ParseString(string targetstr) {
		if(targetstr!=null && targetstr.Length>=2)
			return targetstr.Substring(1, targetstr.Length-2);
		return "-";
	}
}
