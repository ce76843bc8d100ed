/*
 * Drives the exterior AR scene through player commands and checks the view controllers, the car
 * and the printed output. Each test begins with Start, which by default marks both tutorials as
 * seen so none appears unless a test passes false. Run then feeds commands such as taps, waits,
 * drags, pinches and target found or lost. The asserted timings are the spans between waits, so
 * changing a delay in the scene means changing the waits here.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ExteriorTests : Play
{
    /// <summary>
    /// These properties are expression-bodied, so each read finds the object again in the current
    /// scene, while a reference kept in a local stays with the scene loaded when it was taken.
    /// </summary>
    private static ExtGuiArViewController ArView => Get<ExtGuiArViewController>("ArViewController");
    private static ExtGuiLocateTargetViewController LocateView => Get<ExtGuiLocateTargetViewController>("LocateTargetViewController");
    private static ExtGesturesController Gestures => Get<ExtGesturesController>("GesturesController");
    private static Transform Car => Player.Find("Car", false).transform;

    /// <summary>
    /// Half a second of play after the find lets the car, AR bar and gestures react before a test
    /// asserts on them.
    /// </summary>
    private static void StartTracking() => Run("target found", "wait 0.5");

    /// <summary>
    /// OnPress(true) hides the normal sprite behind the active one and prints the tap sound, and
    /// OnPress(false) swaps them back; only OnClick raises Clicked, once per call.
    /// </summary>
    [Fact]
    public void ButtonPressSwapsSpritesAndPlaysTapAndClickRaisesClicked()
    {
        Start(AppController.Scenes.Exterior);
        var button = Get<GuiButton>("TutorialButton");
        int clicks = 0;
        button.Clicked += () => clicks++;

        button.OnPress(true);
        Assert.Equal((0f, 1f), (button.NormalSprite.alpha, button.ActiveSprite.alpha));
        Assert.Contains("sound: Tap", Output.ToString());
        button.OnPress(false);
        Assert.Equal((1f, 0f), (button.NormalSprite.alpha, button.ActiveSprite.alpha));
        button.OnClick();
        Assert.Equal(1, clicks);
    }

    /// <summary>
    /// With no target, the guide comes up between 0.4 and 0.6 s, and its instructions reach y -250
    /// half a second later.
    /// </summary>
    [Fact]
    public void LocateGuideAppearsHalfASecondAfterStartWithoutTarget()
    {
        Start(AppController.Scenes.Exterior);
        Run("wait 0.4");
        Assert.Equal(ExtGuiLocateTargetViewController.ViewStateNone, LocateView.ViewState);
        Run("wait 0.2");
        Assert.Equal(ExtGuiLocateTargetViewController.ViewStateMain, LocateView.ViewState);
        Transform instructions = LocateView.TargetInstructions.transform;
        Run("wait 0.5");
        Assert.Equal(-250f, instructions.localPosition.y);

        // Presented again, the instructions wait 1.6 s before they slide in.
        Run("target found", "wait 1", "target lost", "wait 1");
        // One second after the second loss the guide is up again, but the instructions still sit
        // at their starting y of -500; the next 1.7 s covers their 1.6 s wait.
        Assert.Equal((ExtGuiLocateTargetViewController.ViewStateMain, -500f), (LocateView.ViewState, instructions.localPosition.y));
        Run("wait 1.7");
        Assert.Equal(-250f, instructions.localPosition.y);
    }

    /// <summary>
    /// The car hides as soon as the target is lost. At 0.6 s the guide is up while the bar stays in
    /// Main and unlocked, and the pinch and drag still hold. Only by 2 s is the bar locked in None
    /// and the car back to scale one with no rotation.
    /// </summary>
    [Fact]
    public void TargetLostShowsGuideThenLocksArBarAndResetsCar()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        Run("pinch 200 300 0.2", "drag 800 700 1000 700 0.2", "target lost");
        Assert.False(Car.gameObject.activeSelf);
        Run("wait 0.6");
        Assert.Equal(ExtGuiLocateTargetViewController.ViewStateMain, LocateView.ViewState);
        Assert.Equal((ExtGuiArViewController.ViewStateMain, false), (ArView.ViewState, ArView.IsViewStateLocked));
        Assert.NotEqual(Vector3.one.ToString(), Car.localScale.ToString());

        Run("wait 1.4");
        Assert.Equal((ExtGuiArViewController.ViewStateNone, true), (ArView.ViewState, ArView.IsViewStateLocked));
        // Vectors are compared through ToString, so at their printed precision rather than as
        // exact floats.
        Assert.Equal((Vector3.one.ToString(), Vector3.zero.ToString()), (Car.localScale.ToString(), Car.eulerAngles.ToString()));
    }

    /// <summary>
    /// After the loss, the tutorial tap raises an overlay: a new find still shows the car but
    /// leaves gestures off.
    /// </summary>
    [Fact]
    public void TargetFoundShowsCarArBarAndGesturesUnlessAnOverlayIsUp()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        Assert.True(Car.gameObject.activeSelf);
        Assert.Equal(ExtGuiArViewController.ViewStateMain, ArView.ViewState);
        Assert.True(Gestures.IsEnabled);

        Run("target lost", "tap TutorialButton", "target found", "wait 0.5");
        Assert.True(Car.gameObject.activeSelf);
        Assert.False(Gestures.IsEnabled);
    }

    /// <summary>
    /// Two seconds after loss the bar is locked in None, so SetViewState(Main) is ignored. A later
    /// find restores Colour, the state before None, and unlocks within 0.2 s.
    /// </summary>
    [Fact]
    public void ArViewLocksOutChangesAndRestoresTheStateBeforeNone()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        Run("tap ChangeColourButton", "wait 1", "target lost", "wait 2");
        ArView.SetViewState(ExtGuiArViewController.ViewStateMain);
        Assert.Equal(ExtGuiArViewController.ViewStateNone, ArView.ViewState);

        Run("target found", "wait 0.2");
        Assert.Equal((ExtGuiArViewController.ViewStateColour, false), (ArView.ViewState, ArView.IsViewStateLocked));
    }

    /// <summary>
    /// A find 0.3 s after loss comes before the guide's delay, so even 2 s later the bar is in Main
    /// and unlocked and the guide never shows.
    /// </summary>
    [Fact]
    public void TargetFoundWithinLocateDelayCancelsLockOut()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        Run("target lost", "wait 0.3", "target found", "wait 2");
        Assert.Equal((ExtGuiArViewController.ViewStateMain, false), (ArView.ViewState, ArView.IsViewStateLocked));
        Assert.Equal(ExtGuiLocateTargetViewController.ViewStateNone, LocateView.ViewState);
    }

    /// <summary>
    /// Each button prints one open-url line with the same address, so exactly two matches mean each
    /// opened it once.
    /// </summary>
    [Fact]
    public void LocateViewAndTutorialOpenTheTargetAddress()
    {
        Start(AppController.Scenes.Exterior, false);
        Run("wait 1", "tap TargetUrlButton", "tap GetTargetButton");
        Assert.Equal(2, Regex.Matches(Output.ToString(), "open url: https://target.example.com/").Count);
    }

    /// <summary>
    /// Colour buttons are indexed across both groups: Red is 1 and Silver is 3, in different views,
    /// yet selecting Silver clears Red. The selected label sits at z 0 and the rest at z 1000, and
    /// the body takes Colours at the same index.
    /// </summary>
    [Fact]
    public void ColourIsSelectedAloneAcrossGroupsAndColoursTheCar()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        var car = Get<ExtCarController>("Car");
        var colourView = Get<ExtGuiArColourView>("ColourView");
        Run("tap ChangeColourButton", "wait 1");
        Assert.Equal((ExtGuiArViewController.ViewStateColour, colourView.ShownY), (ArView.ViewState, colourView.transform.localPosition.y));

        Run("tap Colours1View/Red");
        Assert.Equal((false, true), (colourView.ColourButtons[0].IsSelected, colourView.ColourButtons[1].IsSelected));
        Assert.Equal((0f, 1000f), (Z("RedLabel"), Z("WhiteLabel")));
        Assert.Equal(car.Colours[1], car.BodyMaterial.color);

        Run("tap ColourTypesButton");
        Assert.Equal((0f, 1000f), (Z("Colours2View"), Z("Colours1View")));
        Run("tap Colours2View/Silver");
        Assert.Equal((false, true), (colourView.ColourButtons[1].IsSelected, colourView.ColourButtons[3].IsSelected));
        Assert.Equal((0f, 1000f), (Z("SilverLabel"), Z("RedLabel")));
        Assert.Equal(car.Colours[3], car.BodyMaterial.color);

        int raised = 0;
        // Tapping the button that is already selected must neither raise ColourSelectedChanged nor
        // deselect it.
        colourView.ColourButtons[3].ColourSelectedChanged += (sender, e) => raised++;
        Run("tap Colours2View/Silver");
        Assert.Equal((0, true), (raised, colourView.ColourButtons[3].IsSelected));

        Run("tap ColourView/CloseButton", "wait 1");
        Assert.Equal((ExtGuiArViewController.ViewStateMain, colourView.HiddenY), (ArView.ViewState, colourView.transform.localPosition.y));
    }

    /// <summary>
    /// Each tap flips both the label text and whether the HighClassInside hotspot is active.
    /// </summary>
    [Fact]
    public void FeaturesButtonShowsAndHidesHotspots()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        Run("tap FeaturesButton");
        Assert.Equal(("Features: On", true), (Get<UILabel>("FeaturesButton/UiLabel").text, Active("HighClassInside")));
        Run("tap FeaturesButton");
        Assert.Equal(("Features: Off", false), (Get<UILabel>("FeaturesButton/UiLabel").text, Active("HighClassInside")));
    }

    /// <summary>
    /// A hotspot opens its own page with full image alpha and gestures off. NextButton fades to the
    /// next page, and closing turns gestures back on. ShowFeatures reopens at the page last shown,
    /// not the first.
    /// </summary>
    [Fact]
    public void HotspotOpensItsFeatureWhichPagesClosesReopensAndGoesInside()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        var features = Get<ExtGuiFeaturesViewController>("FeaturesViewController");
        Run("tap FeaturesButton", "tap HighClassInside", "wait 1");
        Assert.Equal((ExtGuiFeaturesViewController.ViewStateHighClassInside, false), (features.ViewState, Gestures.IsEnabled));
        Assert.Equal(1f, features.HighClassInsideView.Image.alpha);

        Run("tap FeaturesViewController/NextButton");
        Assert.Equal(ExtGuiFeaturesViewController.ViewStateGenuineIntuitiveUse, features.ViewState);
        Assert.Equal((0f, 1f), (features.HighClassInsideView.Image.alpha, features.GenuineIntuitiveUseView.Image.alpha));
        Run("tap FeaturesViewController/CloseButton", "wait 1");
        Assert.Equal((ExtGuiFeaturesViewController.ViewStateNone, true), (features.ViewState, Gestures.IsEnabled));

        Get<ExtGuiController>("GuiController").Gui.ShowFeatures();
        Assert.Equal(ExtGuiFeaturesViewController.ViewStateGenuineIntuitiveUse, features.ViewState);
        Run("tap FeatureInteriorButton", "wait 0.6");
        Assert.NotNull(Get<IntSceneController>("SceneController"));
    }

    /// <summary>
    /// Next from PowerfulEfficiency gives RobustYetLightweight, and Previous goes back, so these
    /// two are the ends that wrap onto each other.
    /// </summary>
    [Fact]
    public void FeaturesWrapBothWays()
    {
        Start(AppController.Scenes.Exterior);
        var features = Get<ExtGuiFeaturesViewController>("FeaturesViewController");
        features.SetViewState(ExtGuiFeaturesViewController.ViewStatePowerfulEfficiency);
        Run("tap FeaturesViewController/NextButton");
        Assert.Equal(ExtGuiFeaturesViewController.ViewStateRobustYetLightweight, features.ViewState);
        Run("tap FeaturesViewController/PreviousButton");
        Assert.Equal(ExtGuiFeaturesViewController.ViewStatePowerfulEfficiency, features.ViewState);
    }

    [Fact]
    public void TutorialShowsOnceAcrossRunsAgainFromItsButtonAndLeadsOnOrInside()
    {
        // GetTempFileName creates the file, and deleting it leaves a path with no saved
        // preferences, so the first run shows the tutorial.
        string prefs = Path.GetTempFileName();
        File.Delete(prefs);
        Start(AppController.Scenes.Exterior, false, "--prefs", prefs);
        var tutorial = Get<ExtGuiTutorialViewController>("TutorialViewController");
        Run("target found", "wait 1");
        Assert.Equal((ExtGuiTutorialViewController.ViewStateMain, false), (tutorial.ViewState, Gestures.IsEnabled));
        Run("tap StartTourButton");
        Assert.Equal((ExtGuiTutorialViewController.ViewStateNone, true), (tutorial.ViewState, Gestures.IsEnabled));

        // Start marks nothing seen here, so the tutorial stays hidden only because the first run
        // saved to the same file that it was seen.
        Start(AppController.Scenes.Exterior, false, "--prefs", prefs);
        tutorial = Get<ExtGuiTutorialViewController>("TutorialViewController");
        Run("wait 1");
        Assert.Equal(ExtGuiTutorialViewController.ViewStateNone, tutorial.ViewState);
        Run("tap TutorialButton", "wait 1");
        Assert.Equal(ExtGuiTutorialViewController.ViewStateMain, tutorial.ViewState);
        Run("tap GoToInteriorButton", "wait 0.6");
        Assert.NotNull(Get<IntSceneController>("SceneController"));
        File.Delete(prefs);
    }

    /// <summary>
    /// A 200 px drag turns the car to a yaw of 260. From scale one, a 200 to 300 pinch gives 1.5,
    /// and the wider 200 to 800 pinch stops at the upper bound of 2.
    /// </summary>
    [Fact]
    public void GesturesTurnAndScaleTheCarWithinBoundsOnlyWhileEnabled()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        Run("drag 800 700 1000 700 0.3");
        Assert.Equal(260f, Car.eulerAngles.y, 2);
        Run("pinch 200 300 0.3");
        Assert.Equal(1.5f, Car.localScale.x, 3);
        Run("pinch 200 800 0.3");
        Assert.Equal(2f, Car.localScale.x, 3);

        // With the tutorial up, the same drag and pinch leave yaw and scale unchanged.
        Run("tap TutorialButton", "drag 800 700 1000 700 0.3", "pinch 800 200 0.3");
        Assert.Equal(260f, Car.eulerAngles.y, 2);
        Assert.Equal(2f, Car.localScale.x, 3);
    }

    /// <summary>
    /// The fade is full at 0.5 s. By 0.6 s the interior has loaded and AR tracking has stopped
    /// while the screen is still dark, and it clears to alpha 0 within the next second.
    /// </summary>
    [Fact]
    public void InteriorButtonFadesOutLoadsInteriorWhichFadesIn()
    {
        Start(AppController.Scenes.Exterior);
        StartTracking();
        Run("tap MainView/InteriorTourButton", "wait 0.5");
        Assert.Equal(1f, Get<UISprite>("SceneFadeViewController/FadeSprite").alpha);
        Run("wait 0.1");
        Assert.Contains("scene: Interior", Output.ToString());
        Assert.False(ArController.IsTracking);
        Assert.Equal(1f, Get<UISprite>("SceneFadeViewController/FadeSprite").alpha);
        Run("wait 1");
        Assert.Equal(0f, Get<UISprite>("SceneFadeViewController/FadeSprite").alpha);
    }
}
