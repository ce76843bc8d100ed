/*
 * Registers the four scenes with Engine in the static constructor, and Load passes a scene's enum
 * value to Engine.LoadScene as its index. Welcome and Loading hold only a loader object that moves
 * on to the next scene. Exterior and Interior build their objects in code and set the fields that
 * components read. Helpers make the audio controller, a GUI controller with its phone and tablet
 * atlases, and children parented under a given object.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// The build settings and the scene builders: each composes its scene and fills the fields as the
/// editor would, in an order where each Awake finds what it needs.
/// </summary>
public static class Scenes
{
    static Scenes()
    {
        Engine.AddScene(nameof(AppController.Scenes.Welcome), () => Loader(AppController.Scenes.Loading));
        Engine.AddScene(nameof(AppController.Scenes.Loading), () => Loader(AppController.Scenes.Exterior));
        Engine.AddScene(nameof(AppController.Scenes.Exterior), Exterior);
        Engine.AddScene(nameof(AppController.Scenes.Interior), Interior);
    }

    public static void Load(AppController.Scenes scene) => Engine.LoadScene((int)scene);

    /// <summary>
    /// AppSceneLoader loads this scene in its Start, so each loader scene moves straight on.
    /// </summary>
    private static void Loader(AppController.Scenes next) =>
        new GameObject("SceneLoader").AddComponent<AppSceneLoader>().Scene = next;

    private static void Exterior()
    {
        new GameObject("Camera").AddComponent<Camera>();
        Audio();
        var target = new GameObject("ArTarget");
        target.AddComponent<TrackableBehaviour>();
        target.AddComponent<ArController>();

        var car = new GameObject("Car");
        // The car is made inactive before its components go on, so it and its children start
        // hidden.
        car.SetActive(false);
        var carController = car.AddComponent<ExtCarController>();
        // Six colours, one per ColourStates value in order, and the body material starts with the
        // first one, white.
        carController.Colours = new[] { Color.white, new Color(0.7f, 0.05f, 0.05f), Color.black, new Color(0.75f, 0.75f, 0.78f), new Color(0.1f, 0.2f, 0.6f), new Color(0.25f, 0.25f, 0.27f) };
        carController.BodyMaterial = new Material { name = "Body", color = carController.Colours[0] };
        carController.HotspotController = Child(car, "HotspotController").AddComponent<ExtHotspotController>();
        // Gives one hidden child per Hotspots value, named after it. GetValues sorts by value, so
        // Hotspots[0] is RobustYetLightweight, whose value is 1.
        var features = System.Enum.GetValues<ExtHotspot.Hotspots>();
        carController.HotspotController.Hotspots = new ExtHotspot[features.Length];
        for (int i = 0; i < features.Length; i++)
        {
            GameObject hotspot = Child(carController.HotspotController.gameObject, features[i].ToString());
            hotspot.SetActive(false);
            carController.HotspotController.Hotspots[i] = hotspot.AddComponent<ExtHotspot>();
            carController.HotspotController.Hotspots[i].Hotspot = features[i];
        }

        var gestures = new GameObject("GesturesController").AddComponent<ExtGesturesController>();
        gestures.CarController = carController;
        var gui = GuiController<ExtGuiController>("Ext");
        var scene = new GameObject("SceneController").AddComponent<ExtSceneController>();
        scene.CarController = carController;
        scene.GuiController = gui;
        scene.GesturesController = gestures;
    }

    /// <summary>
    /// The camera's Awake reports touch mode at once on a device without a gyroscope, so the GUI and
    /// scene controller come first; the panoramas need the camera.
    /// </summary>
    private static void Interior()
    {
        Audio();
        var gui = GuiController<IntGuiController>("Int");
        var scene = new GameObject("SceneController").AddComponent<IntSceneController>();

        var camera = new GameObject("Camera");
        var gyro = camera.AddComponent<IntGyroRotationController>();
        gyro.objectToRotate = camera.transform;
        var orbit = camera.AddComponent<IntTouchOrbit>();
        // Both axes turn, but only pitch is limited, and it uses the default limits.
        orbit.enableX = orbit.enableY = true;
        orbit.speed = new SpeedsGroup();
        orbit.limits = new LimitsGroup { yEnable = true };
        orbit.zoom = new ZoomGroup();
        orbit.settings = new SettingsGroup();
        var rotation = camera.AddComponent<IntCameraRotationController>();
        rotation.touchOrbit = orbit;
        rotation.gyro = gyro;
        rotation.mainCamera = camera.AddComponent<Camera>();
        // The starting pinch value of 60 lies within the 30 to 80 range set below.
        rotation.pinchValue = 60;
        rotation.minPinchValue = 30;
        rotation.maxPinchValue = 80;
        rotation.pinchSpeed = 10;

        scene.GuiController = gui;
        scene.CameraRotationController = rotation;
        scene.PanoramasController = new GameObject("PanoramasController").AddComponent<IntPanoramasController>();
    }

    private static void Audio()
    {
        var audio = new GameObject("AudioController");
        audio.AddComponent<AudioSource>();
        // One clip, at index 0, which is SoundEffects.Tap.
        audio.AddComponent<AudioController>().SoundEffectClips = new[] { new AudioClip { name = "Tap" } };
    }

    private static T GuiController<T>(string prefix) where T : GuiControllerBase
    {
        var gui = new GameObject("GuiController").AddComponent<T>();
        // Child names join the prefix, e.g. Ext Reference Atlas Phone.
        gui.ReferenceAtlasSmartphone = Child(gui.gameObject, prefix + " Reference Atlas Phone").AddComponent<UIAtlas>();
        gui.ReferenceAtlasTablet = Child(gui.gameObject, prefix + " Reference Atlas Tablet").AddComponent<UIAtlas>();
        return gui;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }
}
