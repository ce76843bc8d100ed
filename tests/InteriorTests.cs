/*
 * Drives the interior scene, whose camera either follows the device attitude or orbits by touch,
 * and checks panoramas, fades, rotation, field of view, tabs and the tutorial. "--no-gyro" starts
 * a run without a gyroscope. AssertTouchMode holds the rule that exactly one of the orbit and gyro
 * components is enabled and its tab is selected.
 */
using UnityEngine;
using Xunit;

public class InteriorTests : Play
{
    private static Transform Camera => Player.Find("Camera", false).transform;
    private static IntTouchOrbit Orbit => Get<IntTouchOrbit>("Camera");
    private static IntGyroRotationController Gyro => Get<IntGyroRotationController>("Camera");
    private static IntGuiControlMechanismView Tabs => Get<IntGuiControlMechanismView>("ControlMechanismView");

    private static void AssertTouchMode(bool isTouch)
    {
        Assert.Equal((isTouch, !isTouch), (Orbit.enabled, Gyro.enabled));
        Assert.Equal((isTouch, !isTouch), (Tabs.TouchButton.IsSelected, Tabs.GyroButton.IsSelected));
    }

    /// <summary>
    /// The panorama swap waits for the fade: at 0.5 s the fade is full and Black is still active.
    /// By 0.7 s, Panorama #2 shows Red, the orbit targets it, and Panorama #1 can't be found.
    /// Asking again for the panorama already shown doesn't fade.
    /// </summary>
    [Fact]
    public void ColourButtonsFadeTheCameraAndSwapPanoramas()
    {
        Start(AppController.Scenes.Interior);
        var panoramas = Get<IntPanoramasController>("PanoramasController");
        var fade = Get<UISprite>("CameraFadeViewController/FadeSprite");
        Assert.Equal(IntPanoramasController.Panoramas.Black, panoramas.ActivePanorama);
        Assert.True(Active("PanoramasController/Panorama #1"));

        Run("tap RedButton", "wait 0.5");
        Assert.Equal((1f, IntPanoramasController.Panoramas.Black), (fade.alpha, panoramas.ActivePanorama));
        Run("wait 0.2");
        Assert.Equal(IntPanoramasController.Panoramas.Red, panoramas.ActivePanoramaComponent.Panorama);
        Assert.Same(Player.Find("PanoramasController/Panorama #2", true).transform, Orbit.target);
        Assert.Throws<System.ArgumentException>(() => Player.Find("Panorama #1", false));
        Run("wait 1");
        Assert.Equal(0f, fade.alpha);

        Run("tap RedButton", "wait 0.3");
        Assert.Equal(0f, fade.alpha);
    }

    /// <summary>
    /// Asking for the active Black panorama still runs the completion callback and leaves Panorama
    /// #1 in place.
    /// </summary>
    [Fact]
    public void PanoramaAskedTwiceIsNotLoadedAgainButCompletes()
    {
        Start(AppController.Scenes.Interior);
        bool completed = false;
        Get<IntPanoramasController>("PanoramasController").SetPanorama(IntPanoramasController.Panoramas.Black, () => completed = true);
        Run("wait 0.2");
        Assert.True(completed);
        Assert.True(Active("Panorama #1"));
    }

    /// <summary>
    /// An attitude of 10, 20, 30 gives Euler(90, -45, 0) times Euler(-10, -20, 30): the first two
    /// angles are negated and the third is kept.
    /// </summary>
    [Fact]
    public void CameraFollowsTheAttitude()
    {
        Start(AppController.Scenes.Interior);
        Run("gyro 10 20 30", "wait 0.1");
        Quaternion expected = Quaternion.Euler(90, -45, 0) * Quaternion.Euler(-10, -20, 30);
        Assert.Equal(expected.ToString(), Camera.rotation.ToString());
    }

    /// <summary>
    /// A 200 px drag to the left yaws the camera 20 to 30 degrees by release, and inertia adds 2 to
    /// 8 more over the next second. The long vertical drag stops at pitch 340, which is -20 as
    /// eulerAngles reports it in 0 to 360.
    /// </summary>
    [Fact]
    public void DragOrbitsWithInertiaWithinThePitchLimit()
    {
        Start(AppController.Scenes.Interior, true, "--no-gyro");
        Run("drag 1200 768 1000 768 0.3");
        float atRelease = Camera.eulerAngles.y;
        Assert.InRange(atRelease, 20, 30);
        Run("wait 1");
        Assert.InRange(Camera.eulerAngles.y, atRelease + 2, atRelease + 8);

        Run("drag 1000 200 1000 1400 0.3", "wait 1");
        Assert.Equal(340f, Camera.eulerAngles.x, 2);

        // Reloading resets the camera; with horizontal_mirror off, the same drag turns the other
        // way, to between -30 and -20.
        Scenes.Load(AppController.Scenes.Interior);
        Orbit.settings.horizontal_mirror = false;
        Run("drag 1200 768 1000 768 0.3");
        Assert.InRange(Camera.eulerAngles.y, 360 - 30, 360 - 20);
    }

    /// <summary>
    /// The scene starts in gyro mode. With a gyro roll of 40, a 90 px drag keeps gyro mode, while a
    /// 300 px drag switches to touch and levels the roll to 0.
    /// </summary>
    [Fact]
    public void TabsSwitchTheCameraAndADragLeavesGyroForTouch()
    {
        Start(AppController.Scenes.Interior);
        AssertTouchMode(false);
        Run("tap TouchButton");
        AssertTouchMode(true);
        Run("tap GyroButton", "wait 0.5");
        AssertTouchMode(false);
        Get<IntGuiController>("GuiController").Gui.SetControlMechanismToGyro();
        AssertTouchMode(false);

        Run("gyro 0 0 40", "wait 0.1", "drag 1000 700 1090 700 0.2", "wait 0.5");
        AssertTouchMode(false);
        Run("drag 1000 700 1300 700 0.2", "wait 0.5");
        AssertTouchMode(true);
        Assert.Equal(0f, Camera.eulerAngles.z, 2);
    }

    /// <summary>
    /// Without a gyroscope, the gyro tab leaves the orbit enabled and the gyro component off.
    /// </summary>
    [Fact]
    public void WithoutGyroscopeItStartsInTouchAndStaysThere()
    {
        Start(AppController.Scenes.Interior, true, "--no-gyro");
        AssertTouchMode(true);
        Run("tap GyroButton", "wait 0.5");
        Assert.Equal((true, false), (Orbit.enabled, Gyro.enabled));
    }

    /// <summary>
    /// Spreading the pinch from 200 to 300 narrows the view to 50; the later pinches stop at the
    /// limits of 30 and 80.
    /// </summary>
    [Fact]
    public void PinchZoomsWithinTheFieldOfViewBounds()
    {
        Start(AppController.Scenes.Interior);
        var camera = Get<UnityEngine.Camera>("Camera");
        Run("pinch 200 300 0.3");
        Assert.Equal(50f, camera.fieldOfView, 3);
        Run("pinch 200 800 0.3");
        Assert.Equal(30f, camera.fieldOfView);
        Run("pinch 800 100 0.3");
        Assert.Equal(80f, camera.fieldOfView);
    }

    /// <summary>
    /// With tutorials unseen, by 0.7 s the tutorial is up and already recorded as seen. Its touch
    /// and gyro buttons close it and set the mode, and InformationButton reopens it.
    /// </summary>
    [Fact]
    public void TutorialShowsOnFirstVisitAgainFromInformationAndSetsTheMode()
    {
        Start(AppController.Scenes.Interior, false);
        var tutorial = Get<IntGuiTutorialViewController>("TutorialViewController");
        Run("wait 0.7");
        Assert.True(PersistenceController.HasSeenInteriorTutorial);
        Assert.Equal(IntGuiTutorialViewController.ViewStateMain, tutorial.ViewState);
        Run("tap TouchControlButton");
        Assert.Equal(IntGuiTutorialViewController.ViewStateNone, tutorial.ViewState);
        AssertTouchMode(true);

        Run("tap InformationButton");
        Assert.Equal(IntGuiTutorialViewController.ViewStateMain, tutorial.ViewState);
        Run("tap GyroControlButton", "wait 0.5");
        Assert.Equal(IntGuiTutorialViewController.ViewStateNone, tutorial.ViewState);
        AssertTouchMode(false);
    }

    /// <summary>
    /// The exact two-line output shows that the change passes through Loading immediately before
    /// Exterior.
    /// </summary>
    [Fact]
    public void ExteriorButtonFadesOutThroughLoadingToExteriorWhichFadesIn()
    {
        Start(AppController.Scenes.Interior);
        Run("tap ExteriorTourButton", "wait 0.5");
        Assert.Equal(1f, Get<UISprite>("SceneFadeViewController/FadeSprite").alpha);
        Run("wait 0.2");
        Assert.Contains("scene: Loading\nscene: Exterior", Output.ToString());
        Assert.Equal(1f, Get<UISprite>("SceneFadeViewController/FadeSprite").alpha);
        Run("wait 1");
        Assert.Equal(0f, Get<UISprite>("SceneFadeViewController/FadeSprite").alpha);
    }

    /// <summary>
    /// Without Start, a scene holding only an IntPanoramaToInteriorScene object loads the interior
    /// within one engine step.
    /// </summary>
    [Fact]
    public void PanoramaToInteriorSceneLoadsInteriorByName()
    {
        Player.Setup();
        Engine.Play("Showroom", () => new GameObject("InteriorLink").AddComponent<IntPanoramaToInteriorScene>());
        Engine.Step();
        Assert.NotNull(Get<IntSceneController>("SceneController"));
    }
}
