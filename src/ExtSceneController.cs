/*
 * Connects AR tracking, hotspot clicks and ExtGuiController events to the car, the gestures
 * controller and the GUI in this scene. Gaining tracking shows the car and the AR GUI; losing it
 * hides the car, shows the locate-target GUI and turns gestures off. Gestures are also turned off
 * while the tutorial or a feature view is open and turned back on when it is dismissed. The
 * interior button fades out and loads another scene, and isSwitchingScenes stops the tracking-lost
 * handler from reconfiguring the GUI during the switch.
 */
using UnityEngine;

public class ExtSceneController : ApacheComponent {
    public ExtCarController CarController;
    public ExtGuiController GuiController;
    public ExtGesturesController GesturesController;

    /// <summary>
    /// Set just before the level load and never cleared in this component.
    /// </summary>
    private bool isSwitchingScenes;

    protected void OnEnable() {
        OnEnable_Gui();

        ArController.TrackingGained += ArController_TrackingGained;
        ArController.TrackingLost += ArController_TrackingLost;

        ExtHotspotController.HotspotClicked += HotspotController_HotspotClicked;
    }

    protected void Start() {
        Start_Gui();

        // on device, we may not immediately have a tracking target available, so show locate target view after 1/2 sec
        InvokeAction(0.5f, () => {
            if (!ArController.IsTracking) {
                GuiController.Gui.ConfigForLocateTargetView();
            }
        });
    }

    protected void OnDisable() {
        OnDisable_Gui();

        ArController.TrackingGained -= ArController_TrackingGained;
        ArController.TrackingLost -= ArController_TrackingLost;

        ExtHotspotController.HotspotClicked -= HotspotController_HotspotClicked;
    }

    private void ArController_TrackingGained() {
        CarController.gameObject.SetActive(true);

        GuiController.Gui.ConfigForArView();
        
        // Gestures stay off while a view that blocks the scene is visible, so regaining tracking
        // does not turn them back on underneath it.
        if (!GuiController.Gui.AreSceneBlockingViewsVisible()) {
            GesturesController.IsEnabled = true;
        }
    }

    private void ArController_TrackingLost() {
        if (isSwitchingScenes) {
            return;
        }
        
        CarController.gameObject.SetActive(false);
        
        GuiController.Gui.ConfigForLocateTargetView();
        GesturesController.IsEnabled = false;
    }

    private void HotspotController_HotspotClicked(ExtHotspot.Hotspots hotspot) {
        // The hotspot enum value is passed as the features view state number, so the enum's values
        // must line up with that controller's states. Gestures stay off until FeatureViewDismissed
        // turns them back on.
        GuiController.Gui.SetFeaturesViewControllerViewState((int)hotspot);
        
        GesturesController.IsEnabled = false;
    }

    #region Gui

    protected void OnEnable_Gui() {
        ExtGuiController.InteriorButtonClicked += GuiController_InteriorButtonClicked;
        ExtGuiController.TargetUrlButtonClicked += GuiController_TargetUrlButtonClicked;
        ExtGuiController.ColourButtonSelected += GuiController_ColourButtonSelected;
        ExtGuiController.InfoButtonSelectedChanged += GuiController_InfoButtonSelectedChanged;
        ExtGuiController.TutorialButtonClicked += GuiController_TutorialButtonClicked;
        ExtGuiController.TutorialViewDismissed += GuiController_TutorialViewDismissed;
        ExtGuiController.FeatureViewDismissed += GuiController_FeatureViewDismissed;
        ExtGuiController.ArViewControllerViewStateLockedNone += GuiController_ArViewControllerViewStateLockedNone;
    }

    protected void Start_Gui() {
        // fade in if necessary
        if (AppController.ShouldFadeInSceneOnStart) {
            // The first call sets the fade to its starting state, and after 0.25s the fade is run
            // again with both flags true.
            GuiController.Gui.FadeInOutScene(false, false);
            
            InvokeAction(0.25f, () => {
                GuiController.Gui.FadeInOutScene(true, true);
            });
        }

        // show exterior tutorial if necessary
        if (!PersistenceController.HasSeenExteriorTutorial) {
            
            // Marked as seen before the delayed display, so it is recorded even if the scene is
            // left within the 0.75s.
            PersistenceController.SetHasSeenExteriorTutorial();
            
            InvokeAction(0.75f, () => {
                GuiController.Gui.ShowTutorial();
                
                GesturesController.IsEnabled = false;
            });
        }
    }

    protected void OnDisable_Gui() {
        ExtGuiController.InteriorButtonClicked -= GuiController_InteriorButtonClicked;
        ExtGuiController.TargetUrlButtonClicked -= GuiController_TargetUrlButtonClicked;
        ExtGuiController.ColourButtonSelected -= GuiController_ColourButtonSelected;
        ExtGuiController.InfoButtonSelectedChanged -= GuiController_InfoButtonSelectedChanged;
        ExtGuiController.TutorialButtonClicked -= GuiController_TutorialButtonClicked;
        ExtGuiController.TutorialViewDismissed -= GuiController_TutorialViewDismissed;
        ExtGuiController.FeatureViewDismissed -= GuiController_FeatureViewDismissed;
        ExtGuiController.ArViewControllerViewStateLockedNone -= GuiController_ArViewControllerViewStateLockedNone;
    }

    private void GuiController_InteriorButtonClicked() {
        // Makes the next scene's Start_Gui fade in.
        AppController.ShouldFadeInSceneOnStart = true;
        
        GuiController.Gui.FadeInOutScene(false, true);
        
        // Runs 0.55s after the fade-out call. isSwitchingScenes is set first so that the forced
        // tracking-lost call below returns early in ArController_TrackingLost.
        InvokeAction(0.55f, () => {
            isSwitchingScenes = true;
            
            // in Editor, we can't rely on ARController to notify us about tracking lost
            if (Application.isEditor) {
                ArController.ForceTrackingLost(); // cleanup / invoke tracking lost now
            }
            
            Application.LoadLevel(3);
        });
    }

    private static void GuiController_TargetUrlButtonClicked() {
        WebController.OpenTargetUrl();
    }

    private void GuiController_ColourButtonSelected(int index) {
        // The button's array index is cast straight to ColourStates, so ColourButtons must be
        // ordered like the enum. Example: index 1 picks the enum member whose value is 1.
        CarController.SetColour((ExtCarController.ColourStates)index);
    }

    private void GuiController_InfoButtonSelectedChanged(bool isSelected) {
        CarController.HotspotController.ShowOrHideHotspots(isSelected);
    }

    private void GuiController_TutorialButtonClicked() {
        GesturesController.IsEnabled = false;
        
        GuiController.Gui.ShowTutorial();
    }

    private void GuiController_TutorialViewDismissed() {
        GesturesController.IsEnabled = true;
    }

    private void GuiController_FeatureViewDismissed() {
        GesturesController.IsEnabled = true;
    }
    
    private void GuiController_ArViewControllerViewStateLockedNone() {
        CarController.ResetToDefaultScaleAndRotation();
    }

    #endregion
}
