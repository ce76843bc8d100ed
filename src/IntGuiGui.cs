/*
 * Holds the interior GUI's view controllers. It gives scene code short calls to mark the active
 * control mechanism, open the tutorial, and fade either the camera overlay or the whole scene.
 */
using Apache.Shared;

public class IntGuiGui : GuiGuiBase {
    public AppGuiFadeViewController CameraFadeViewController;
    public IntGuiMainViewController MainViewController;
    public IntGuiTutorialViewController TutorialViewController;
    public AppGuiFadeViewController SceneFadeViewController;

    #region Methods
    /// <summary>
    /// Only updates the control view; camera input is switched separately through
    /// IntCameraRotationController.
    /// </summary>
    public void SetControlMechanismToTouch() { MainViewController.ControlMechanismView.SetActiveControlMechanism(IntGuiControlMechanismView.ControlMechanisms.Touch); }
    public void SetControlMechanismToGyro() { MainViewController.ControlMechanismView.SetActiveControlMechanism(IntGuiControlMechanismView.ControlMechanisms.Gyro); }
    public void ShowTutorial() { TutorialViewController.SetViewState(IntGuiTutorialViewController.ViewStateMain); }
    /// <summary>
    /// true selects FadedIn and false selects FadedOut. IntSceneController passes shouldAnimate
    /// false to snap the scene out before a delayed animated fade-in.
    /// </summary>
    public void FadeInOutCamera(bool shouldFadeInElseOut, bool shouldAnimate = true) {
        CameraFadeViewController.SetViewState(shouldFadeInElseOut ? AppGuiFadeViewController.States.FadedIn : AppGuiFadeViewController.States.FadedOut,
                                              shouldAnimate);
    }
    public void FadeInOutScene(bool shouldFadeInElseOut, bool shouldAnimate = true) {
        SceneFadeViewController.SetViewState(shouldFadeInElseOut ? AppGuiFadeViewController.States.FadedIn : AppGuiFadeViewController.States.FadedOut,
                                             shouldAnimate);
    }
    #endregion

}
