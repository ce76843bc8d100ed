/*
 * Wires the interior scene together by turning the GUI's static events and the camera's
 * switch-to-touch event into calls on the camera controller, the panorama controller and the GUI.
 * Subscriptions are added in OnEnable and removed in OnDisable, so a disabled controller stops
 * receiving the static events. On start it can fade the scene in and shows the tutorial the first
 * time, as recorded by PersistenceController. Colour changes and the move to the exterior wait on
 * InvokeAction delays after starting a fade-out.
 */
using Apache.Shared;
using UnityEngine;

public class IntSceneController : ApacheComponent {
    public IntGuiController GuiController;
    public IntPanoramasController PanoramasController;
    public IntCameraRotationController CameraRotationController;

    #region Unity Events
    protected void OnEnable() {
        OnEnable_Gui();
        // Keeps the control view in step when the camera falls back to touch, for example on a
        // device without a gyroscope.
        IntCameraRotationController.SwitchedFromGyroToTouch += CameraRotationController_SwitchedFromGyroToTouch;
    }

    protected void Start() {
        Start_Gui();
        Camera.main.backgroundColor = Color.white;
    }

    protected void OnDisable() {
        OnDisable_Gui();
        IntCameraRotationController.SwitchedFromGyroToTouch -= CameraRotationController_SwitchedFromGyroToTouch;
    }
    #endregion

    #region IntCameraRotationController Events
    void CameraRotationController_SwitchedFromGyroToTouch() {
        GuiController.Gui.SetControlMechanismToTouch();
    }
    #endregion

    #region Gui
    protected void OnEnable_Gui() {
        IntGuiController.ControlMechanismChanged += GuiController_ControlMechanismChanged;
        IntGuiController.ExteriorButtonClicked += GuiController_ExteriorButtonClicked;
        IntGuiController.InformationButtonClicked += GuiController_InformationButtonClicked;
        IntGuiController.ColourButtonClicked += GuiController_ColourButtonClicked;
        IntGuiController.TutorialGyroButtonClicked += GuiController_TutorialGyroButtonClicked;
        IntGuiController.TutorialTouchButtonClicked += GuiController_TutorialTouchButtonClicked;
    }

    protected void Start_Gui() {
        // When the flag is set, the scene is snapped to faded-out without animation, then animated
        // in after 0.25 s.
        if (AppController.ShouldFadeInSceneOnStart) {
            GuiController.Gui.FadeInOutScene(false, false);
            InvokeAction(0.25f,
                         () => { GuiController.Gui.FadeInOutScene(true, true); });
        }

        // The flag is stored before the 0.6 s delay, so the tutorial is shown at most once even if
        // the scene is left before it appears.
        if (!PersistenceController.HasSeenInteriorTutorial) {
            PersistenceController.SetHasSeenInteriorTutorial();
            InvokeAction(0.6f, () => { GuiController.Gui.ShowTutorial(); });
        }
    }

    protected void OnDisable_Gui() {
        IntGuiController.ControlMechanismChanged -= GuiController_ControlMechanismChanged;
        IntGuiController.ExteriorButtonClicked -= GuiController_ExteriorButtonClicked;
        IntGuiController.InformationButtonClicked -= GuiController_InformationButtonClicked;
        IntGuiController.ColourButtonClicked -= GuiController_ColourButtonClicked;
        IntGuiController.TutorialGyroButtonClicked -= GuiController_TutorialGyroButtonClicked;
        IntGuiController.TutorialTouchButtonClicked -= GuiController_TutorialTouchButtonClicked;
    }

    /// <summary>
    /// Values other than Gyro and Touch are ignored.
    /// </summary>
    private void GuiController_ControlMechanismChanged(IntGuiControlMechanismView.ControlMechanisms controlMechanism) {
        switch (controlMechanism) {
            case IntGuiControlMechanismView.ControlMechanisms.Gyro:
                CameraRotationController.EnableGyroscope();
                break;
            case IntGuiControlMechanismView.ControlMechanisms.Touch:
                CameraRotationController.EnableTouch();
                break;
        }
    }

    private void GuiController_ExteriorButtonClicked() {
        // Set before leaving so a scene that checks the flag, as Start_Gui does, fades in on
        // start.
        AppController.ShouldFadeInSceneOnStart = true;
        GuiController.Gui.FadeInOutScene(false, true);
        // After 0.55 s, loads by build index; Loading is 1.
        InvokeAction(0.55f, () => { Application.LoadLevel((int) AppController.Scenes.Loading); });
    }

    private void GuiController_InformationButtonClicked() {
        GuiController.Gui.ShowTutorial();
    }

    /// <summary>
    /// The camera fades out, then 0.6 s later the panorama for index is set and onComplete fades
    /// back in. If that colour is already active, onComplete runs at once.
    /// </summary>
    private void GuiController_ColourButtonClicked(int index) {
        GuiController.Gui.FadeInOutCamera(false, true);
        InvokeAction(0.6f,
                     () => {
                         PanoramasController.SetPanorama((IntPanoramasController.Panoramas) index,
                                                         () => { GuiController.Gui.FadeInOutCamera(true, true); });
                     });
    }

    /// <summary>
    /// The tutorial buttons switch the camera input and also mark the matching control in the view.
    /// </summary>
    private void GuiController_TutorialGyroButtonClicked() {
        CameraRotationController.EnableGyroscope();
        GuiController.Gui.SetControlMechanismToGyro();
    }

    private void GuiController_TutorialTouchButtonClicked() {
        CameraRotationController.EnableTouch();
        GuiController.Gui.SetControlMechanismToTouch();
    }
    #endregion
}
