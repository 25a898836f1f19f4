/*
 * The AR scene (ver1): the AR camera, the data set loader with its video prefab and 3D models, the
 * AR UI with its buttons, ConnectingText, the photo button with its frame and the ads banner, the
 * hunt manager, and the pre-built targets whose handlers are not made at run time. Pre-built
 * targets carry names that no data set names, so the camera counts them while the tracker runs.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static partial class Scenes
{
    static void RegisterArScenes()
    {
        Host.RegisterScene("ver1", 3, BuildAr);
    }

    static void BuildAr()
    {
        GameObject arCamera = new GameObject("ARCamera");
        arCamera.tag = "MainCamera";
        arCamera.AddComponent<Camera>();
        arCamera.AddComponent<QCARBehaviour>();
        arCamera.AddComponent<CameraFocus>();

        GameObject canvas = Canvas();
        ARSceneUI ui = Add<ARSceneUI>("ARSceneUI");
        UIButton(canvas, "Back", ui.BackButtonTapped);
        UIButton(canvas, "Flash", ui.FlashButtonTapped);
        ui.LockButton = UIButton(canvas, "Lock", ui.LockButtonTapped).gameObject;
        GameObject lockIcon = new GameObject("LockIcon");
        lockIcon.AddComponent<RectTransform>();
        lockIcon.AddComponent<Image>();
        lockIcon.transform.SetParent(ui.LockButton.transform);
        ui.LockButton.SetActive(false);

        ConnectingText connecting = Add<ConnectingText>("ConnectingText");
        connecting.m_ConnectingTexture = Art("connecting", 128, 128);
        connecting.m_ConnectingTextStyle = new GUIStyle();

        Make("HuntManager", typeof(HuntManager));

        // The video prefab that LoadSwapDb copies under each video target.
        GameObject video = new GameObject("Video");
        Host.RegisterPrefab("VideoPrefab", video);
        video.AddComponent<VideoPlaybackBehaviour>();

        GameObject loader = new GameObject("LoadSwapDb");
        loader.AddComponent<AR3DObjectManager>().ARObjects = new[] { Model() };
        loader.AddComponent<LoadSwapDb>().video = video;

        GUITexture frame = TextureObject("Frame", 0.5f, 0.5f);
        frame.gameObject.AddComponent<FullScreen>();
        GUITexture photoButton = TextureObject("PhotoButton", 0.5f, 0.5f);
        FacebookShare share = photoButton.gameObject.AddComponent<FacebookShare>();
        share.frame = frame;
        share.ads_banner = AdsBannerObject().GetComponent<GUITexture>();
        share.m_ARSceneUI = ui;
        share.Spinner = Art("spinner", 64, 64);

        InteractiveVideoTarget();
        SampleTargets();
    }

    /// <summary>The 3D model: audio for its target, a ModelTarget child and two map pins.</summary>
    static GameObject Model()
    {
        GameObject model = new GameObject("Model01");
        model.AddComponent<ReadyForAudio>().FoundAudio = model.AddComponent<AudioSource>();
        Child(model, PrimitiveType.Cube, "Museum").AddComponent<ModelTarget>();
        MapPin(model, "Pin01", MapPointer.MapPointerColor.Red, "http://maps.google.com/maps?q=City+Museum");
        MapPin(model, "Pin02", MapPointer.MapPointerColor.Blue, "http://maps.google.com/maps?q=Old+Town+Square");
        return model;
    }

    static void MapPin(GameObject parent, string name, MapPointer.MapPointerColor color, string url)
    {
        GameObject pin = Child(parent, PrimitiveType.Cube, name);
        MapPointer pointer = pin.AddComponent<MapPointer>();
        pointer.PointerColor = color;
        pointer.Url = url;
        pin.AddComponent<MapPointerRotator>();
    }

    /// <summary>
    /// The interactive video: publisher buttons, and segments intro (0-2 s, then menu), menu (2-4 s,
    /// looping, offering A and B), A (4-6 s) and B (6-8 s), which end the chain; Replay restarts it.
    /// </summary>
    static void InteractiveVideoTarget()
    {
        GameObject target = Target("interactive_video");
        GameObject video = new GameObject("InteractiveVideo");
        video.transform.SetParent(target.transform);
        video.AddComponent<VideoPlaybackBehaviour>().m_path = "http://content.example/videos/v02-brochure_intro_clip.mp4";
        foreach (string publisher in new[] { "Call", "OpenURL", "ShareEmail", "Location" })
        {
            Child(target, PrimitiveType.Cube, publisher);
        }
        VideoInteractionManager manager = target.AddComponent<VideoInteractionManager>();
        manager.mReplayButton = Child(target, PrimitiveType.Cube, "Replay");
        manager.mVideoButtons = new[]
        {
            Segment("intro", null, 0, 2, false, "menu"),
            Segment("menu", null, 2, 4, true, null, "a", "b"),
            Segment("a", Child(target, PrimitiveType.Cube, "SegmentA"), 4, 6, false, null),
            Segment("b", Child(target, PrimitiveType.Cube, "SegmentB"), 6, 8, false, null),
        };
        target.AddComponent<TrackableEventHandlerCustom>().m_VideoInteractionManager = manager;
    }

    static VideoButton Segment(string id, GameObject button, float startAt, float stopAt, bool loop, string next, params string[] offered)
    {
        VideoButton segment = new VideoButton();
        segment.VideoID = id;
        segment.Button = button;
        segment.StartAt = startAt;
        segment.StopAt = stopAt;
        segment.Loop = loop;
        segment.NextVideoID = next;
        segment.NextButtonVideoID = offered;
        return segment;
    }

    /// <summary>The sample handlers' targets: wireframe, mask-out and word.</summary>
    static void SampleTargets()
    {
        GameObject wireframe = Target("wireframe_target");
        wireframe.AddComponent<MeshRenderer>();
        wireframe.AddComponent<MeshFilter>();
        wireframe.AddComponent<TurnOffBehaviour>();
        Child(wireframe, PrimitiveType.Cube, "WireframeCube").AddComponent<WireframeBehaviour>();
        wireframe.AddComponent<WireframeTrackableEventHandler>();

        GameObject mask = Target("mask_target");
        Child(mask, PrimitiveType.Cube, "MaskedCube").AddComponent<MaskOutBehaviour>().maskMaterial = new Material(Shader.Find("DepthMask"));
        mask.AddComponent<CustomTrackableEventHandler>();

        GameObject word = GameObject.CreatePrimitive(PrimitiveType.Cube);
        word.name = "word_target";
        Child(word, PrimitiveType.Cube, "Text");
        word.AddComponent<WordBehaviour>();
        word.AddComponent<TurnOffWordBehaviour>();
    }

    static GameObject Target(string trackableName)
    {
        GameObject target = new GameObject(trackableName);
        target.AddComponent<ImageTargetBehaviour>().TrackableName = trackableName;
        return target;
    }

    static GameObject Child(GameObject parent, PrimitiveType type, string name)
    {
        GameObject child = GameObject.CreatePrimitive(type);
        child.name = name;
        child.transform.SetParent(parent.transform);
        return child;
    }
}
