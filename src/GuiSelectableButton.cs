/*
 * A button that flips its own IsSelected on each click and then reports the new value. SetSelected
 * sets the value and refreshes the look through LayoutButtonForIsSelected, which is empty here for
 * subclasses to fill.
 */
using System;

/// <summary>
/// A button that toggles IsSelected on click and raises SelectedChanged; SetSelected changes it
/// without raising anything.
/// </summary>
public class GuiSelectableButton : GuiButton
{
    public class SelectedChangedEventArgs : EventArgs
    {
        public bool IsSelected;

        public SelectedChangedEventArgs(bool isSelected)
        {
            IsSelected = isSelected;
        }
    }

    public event EventHandler<SelectedChangedEventArgs> SelectedChanged;

    public bool IsSelected;

    public virtual void SetSelected(bool shouldSelect)
    {
        IsSelected = shouldSelect;
        LayoutButtonForIsSelected();
    }

    public override void OnClick()
    {
        // Selection changes before the event, so handlers see IsSelected already updated.
        SetSelected(!IsSelected);
        InvokeSelectedChanged(this, new SelectedChangedEventArgs(IsSelected));
    }

    protected virtual void LayoutButtonForIsSelected()
    {
    }

    protected void InvokeSelectedChanged(object sender, SelectedChangedEventArgs e)
    {
        SelectedChanged?.Invoke(sender, e);
    }
}
