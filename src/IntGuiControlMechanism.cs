/*
 * Provides a two-option control picker for gyro or touch. Each button shows its state by label
 * colour (black when selected, white otherwise) and by showing or hiding its tab view. The view
 * keeps the pair exclusive: when one button reports selection, the view deselects the other,
 * records ActiveControlMechanism and notifies IntGuiController. SetActiveControlMechanism changes
 * the buttons without calling the controller directly.
 */
using UnityEngine;

public class IntGuiControlMechanismSelectableButton : GuiSelectableButton
{   // fields
    public UILabel UiLabel;
    public GuiView ActiveTab;
    protected Color normalColour;
    protected Color selectedColour;


    // message handling
    protected void Awake()
    {
        // Colours are set in Awake so they are ready before Start applies them.
        normalColour = Color.white;
        selectedColour = Color.black;
    }


    protected override void Start()
    {
        base.Start();

        if (IsSelected)
        {
            UiLabel.color = selectedColour;
            ActiveTab.Show();
        }
        else
        {
            UiLabel.color = normalColour;
            ActiveTab.Hide();
        }
    }


    public override void SetSelected(bool shouldSelect)
    {
        // Skipping unchanged requests avoids redundant base updates and repeated tab show or hide
        // calls.
        if (IsSelected == shouldSelect)
        {
            return;
        }

        base.SetSelected(shouldSelect);

        if (IsSelected)
        {
            UiLabel.color = selectedColour;
            ActiveTab.Show();
        }
        else
        {
            UiLabel.color = normalColour;
            ActiveTab.Hide();
        }
    }
}


public class IntGuiControlMechanismView : GuiView
{   // nested types
    public enum ControlMechanisms
    {
        Gyro,
        Touch
    }
    // fields
    public ControlMechanisms ActiveControlMechanism = ControlMechanisms.Gyro;
    public IntGuiControlMechanismSelectableButton GyroButton;
    public IntGuiControlMechanismSelectableButton TouchButton;


    // message handling
    protected override void Awake()
    {
        Show();
    }


    protected void OnEnable()
    {
        GyroButton.SelectedChanged += GyroButtonSelectedChanged;
        TouchButton.SelectedChanged += TouchButtonSelectedChanged;
    }


    protected void OnDisable()
    {
        GyroButton.SelectedChanged -= GyroButtonSelectedChanged;
        TouchButton.SelectedChanged -= TouchButtonSelectedChanged;
    }


    // methods
    public void SetActiveControlMechanism(ControlMechanisms controlMechanism)
    {
        // Returns early when nothing changes; otherwise the new button is selected before the
        // other is cleared, and the field is updated last.
        if (ActiveControlMechanism == controlMechanism)
        {
            return;
        }

        if (controlMechanism == ControlMechanisms.Gyro)
        {
            GyroButton.SetSelected(true);
            TouchButton.SetSelected(false);
        }
        else
        {
            TouchButton.SetSelected(true);
            GyroButton.SetSelected(false);
        }

        ActiveControlMechanism = controlMechanism;
    }


    private void GyroButtonSelectedChanged(object sender, GuiSelectableButton.SelectedChangedEventArgs e)
    {
        // Deselection events are ignored, so only the button that became selected updates the
        // state and clears its partner.
        if (!e.IsSelected)
        {
            return;
        }
        ActiveControlMechanism = ControlMechanisms.Gyro;
        TouchButton.SetSelected(false);
        IntGuiController.Instance.InvokeControlMechanismChanged(ControlMechanisms.Gyro);
    }


    private void TouchButtonSelectedChanged(object sender, GuiSelectableButton.SelectedChangedEventArgs e)
    {
        if (!e.IsSelected)
        {
            return;
        }
        ActiveControlMechanism = ControlMechanisms.Touch;
        GyroButton.SetSelected(false);
        IntGuiController.Instance.InvokeControlMechanismChanged(ControlMechanisms.Touch);
    }
}
