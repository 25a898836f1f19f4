/*
 * Serializable settings tying a video ID and button to start and stop times, looping, and
 * follow-on video IDs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class VideoButton
{
    public string VideoID;

    public GameObject Button;

    public float StartAt;
    public float StopAt;

    public bool Loop;

    public string NextVideoID;
    public string[] NextButtonVideoID;

    
}
