/*
 * Interior-scene GUI controller. It supplies the "Int" asset prefix and the component lookup its
 * base class works with, and re-publishes GUI actions as static events that IntSceneController
 * subscribes to. Because the events are static, handlers stay attached across instances until
 * subscribers remove them. Each Invoke method raises its event only when it has handlers.
 */
using Apache.Shared;
using UnityEngine;

public class IntGuiController : AppGuiController {
    private const string AssetPrefixConst = "Int";
    protected override string AssetPrefix { get { return AssetPrefixConst; } }
    /// <summary>
    /// True only while no IntGuiGui has been stored in Gui.
    /// </summary>
    protected override bool ShouldLoadGui { get { return Gui == null; } }

    public delegate void ControlMechanismChangedEventHandler(IntGuiControlMechanismView.ControlMechanisms controlMechanism);
    public static event ControlMechanismChangedEventHandler ControlMechanismChanged;
    public static event GuiEventHandler ExteriorButtonClicked;
    public static event GuiEventHandler InformationButtonClicked;
    public delegate void ColourButtonClickedEventHandler(int index);
    public static event ColourButtonClickedEventHandler ColourButtonClicked;
    public static event GuiEventHandler TutorialGyroButtonClicked;
    public static event GuiEventHandler TutorialTouchButtonClicked;
    public static IntGuiController Instance { get; private set; }
    public IntGuiGui Gui;

    #region Unity Methods
    protected override void Awake() {
        // Instance is assigned before base.Awake, so code reached from the base already finds it.
        Instance = this;
        base.Awake();
    }
    #endregion

    #region IGuiController Implementation
    protected override void GetGuiComponent(GameObject gamo) {
        // If gamo lacks an IntGuiGui, Gui stays null and ShouldLoadGui keeps returning true.
        Gui = (IntGuiGui)gamo.GetComponent<IntGuiGui>();
    }
    #endregion

    #region Methods
    public void InvokeControlMechanismChanged(IntGuiControlMechanismView.ControlMechanisms controlMechanism) { if (ControlMechanismChanged != null) ControlMechanismChanged(controlMechanism); }
    public void InvokeExteriorButtonClicked() { if (ExteriorButtonClicked != null) ExteriorButtonClicked(); }
    public void InvokeInformationButtonClicked() { if (InformationButtonClicked != null) InformationButtonClicked(); }
    /// <summary>
    /// IntSceneController casts index to IntPanoramasController.Panoramas, so 0, 1 and 2 select
    /// Black, Red and Beige.
    /// </summary>
    public void InvokeColourButtonClicked(int index) { if (ColourButtonClicked != null) ColourButtonClicked(index); }
    public void InvokeTutorialGyroButtonClicked() { if (TutorialGyroButtonClicked != null) TutorialGyroButtonClicked(); }
    public void InvokeTutorialTouchButtonClicked() { if (TutorialTouchButtonClicked != null) TutorialTouchButtonClicked(); }
    #endregion
}
