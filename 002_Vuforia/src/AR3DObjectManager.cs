/*
 * Holds an array of objects assigned in the inspector; Start and Update do nothing.
 */
using UnityEngine;

public class AR3DObjectManager : MonoBehaviour
{
    public GameObject[] ARObjects;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
