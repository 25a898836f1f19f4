/*
 * Holds a URL string set in the inspector and returns it unchanged from Getstring.
 */
using UnityEngine;

public class GetString : MonoBehaviour
{
		public string urlstring;

		public string Getstring()
		{	
				return urlstring;
		}

		// Use this for initialization
		void Start()
		{
	
		}
	
		// Update is called once per frame
		void Update()
		{
				
		}
}
