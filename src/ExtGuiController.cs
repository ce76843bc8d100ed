/*
 * Acts as the singleton hub for the exterior GUI. View controllers elsewhere in this document call
 * its Invoke methods, and each one raises the matching static event, so listeners can react
 * without holding a reference to the controller. The events are static, so subscribers attach to
 * the type, while Instance gives callers the live object. Gui is filled when the base class loads
 * the GUI and calls GetGuiComponent.
 */
using UnityEngine;

public class ExtGuiController : AppGuiController
{   // nested types
    public delegate void ColourButtonSelectedEventHandler(int index);
    public delegate void InfoButtonSelectedChangedEventHandler(bool isSelected);
    // events
    public static event GuiEventHandler InteriorButtonClicked;

    public static event GuiEventHandler TargetUrlButtonClicked;

    public static event ColourButtonSelectedEventHandler ColourButtonSelected;

    public static event InfoButtonSelectedChangedEventHandler InfoButtonSelectedChanged;

    public static event GuiEventHandler TutorialButtonClicked;

    public static event GuiEventHandler TutorialViewDismissed;

    public static event GuiEventHandler FeatureViewDismissed;

    public static event GuiEventHandler ArViewControllerViewStateLockedNone;
    // constants
    private const string AssetPrefixConst = "Ext";

    // fields
    public ExtGuiGui Gui;

    // properties
    protected override string AssetPrefix => AssetPrefixConst;

    /// <summary>
    /// Loading is requested only while no ExtGuiGui has been assigned or cached.
    /// </summary>
    protected override bool ShouldLoadGui => (Gui == null);

    public static ExtGuiController Instance
    {
        get;
        private set;
    }


    // message handling
    protected override void Awake()
    {
        // Assigned before base.Awake so that anything the base startup triggers can already reach
        // Instance.
        Instance = this;
        base.Awake();
    }

    protected override void GetGuiComponent(GameObject gamo)
    {
        Gui = gamo.GetComponent<ExtGuiGui>();
    }


    // methods
    public void InvokeInteriorButtonClicked()
    {
        // Null-conditional raise: when there are no subscribers, each Invoke method does nothing.
        InteriorButtonClicked?.Invoke();
    }


    public void InvokeTargetUrlButtonClicked()
    {
        TargetUrlButtonClicked?.Invoke();
    }


    public void InvokeColourButtonSelected(int index)
    {
        ColourButtonSelected?.Invoke(index);
    }


    public void InvokeInfoButtonSelectedChanged(bool isSelected)
    {
        InfoButtonSelectedChanged?.Invoke(isSelected);
    }


    public void InvokeTutorialButtonClicked()
    {
        TutorialButtonClicked?.Invoke();
    }


    public void InvokeTutorialViewDismissed()
    {
        TutorialViewDismissed?.Invoke();
    }


    public void InvokeFeatureViewDismissed()
    {
        FeatureViewDismissed?.Invoke();
    }


    public void InvokeArViewControllerViewStateLockedNone()
    {
        ArViewControllerViewStateLockedNone?.Invoke();
    }
}
