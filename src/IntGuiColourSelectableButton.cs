/*
 * Implements a colour swatch button that acts as one option of a radio group: clicking selects it,
 * and clicking it again never deselects it. Start caches the sprite transforms and the normal and
 * selected positions; LayoutButtonForIsSelected then swaps the backgrounds and moves the sprite
 * between those positions. Each selection raises the base SelectedChanged event and a
 * ColourSelectedChanged event that carries the button itself.
 */
using System;
using UnityEngine;

public class IntGuiColourSelectableButton : AppGuiSelectableButton
{   // nested types
    public class ColourSelectedChangedEventArgs : EventArgs
    {
        public IntGuiColourSelectableButton Button;
        public bool IsSelected;


        public ColourSelectedChangedEventArgs(IntGuiColourSelectableButton button, bool isSelected)
        {
            Button = button;
            IsSelected = isSelected;
        }
    }
    // events
    public event EventHandler<ColourSelectedChangedEventArgs> ColourSelectedChanged;

    // fields
    public UISprite NormalBackground;
    public UISprite SelectedBackground;
    public float NormalSpriteY;
    public float SelectedSpriteY;
    private Transform normalSpriteTransform;
    private Transform activeSpriteTransform;
    private Vector3 normalSpriteLocalPosition;
    private Vector3 activeSpriteLocalPosition;
    private Vector3 selectedSpriteLocalPosition;


    // message handling
    protected override void Start()
    {
        normalSpriteTransform = NormalSprite.transform;
        if (ActiveSprite != null)
        {
            activeSpriteTransform = ActiveSprite.transform;
        }

        // Both positions keep the sprite's scene x and z and take y from the inspector values, so
        // selecting only shifts the sprite vertically.
        normalSpriteLocalPosition = new Vector3(normalSpriteTransform.localPosition.x, NormalSpriteY, normalSpriteTransform.localPosition.z);
        activeSpriteLocalPosition = (ActiveSprite != null) ? activeSpriteTransform.localPosition : normalSpriteLocalPosition;
        selectedSpriteLocalPosition = new Vector3(normalSpriteTransform.localPosition.x, SelectedSpriteY, normalSpriteTransform.localPosition.z);

        // Layout needs the cached transforms and positions, so it must run after the caching
        // above.
        LayoutButtonForIsSelected();
        SetSpriteVisible(ActiveSprite, false);
    }


    public override void OnPress(bool isDown)
    {
        if (isDown)
        {
            if (ActiveSprite != null)
            {
                // Pressing swaps the normal sprite for the active one; the tap sound plays on
                // every press down, even without an active sprite.
                SetSpriteVisible(NormalSprite, false);
                SetSpriteVisible(ActiveSprite, true);
            }

            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffects.Tap);
        }
        else
        {
            if (ActiveSprite != null)
            {
                SetSpriteVisible(ActiveSprite, false);
                SetSpriteVisible(NormalSprite, true);
            }
        }
    }


    public override void OnClick()
    {
        if (IsSelected)
        {
            // When already selected, a click must not toggle the button off or raise the events
            // again.
            return;
        }

        SetSelected(!IsSelected);
        InvokeSelectedChanged(this, new SelectedChangedEventArgs(IsSelected));
        InvokeColourSelectedChanged(this, new ColourSelectedChangedEventArgs(this, IsSelected));
    }


    // methods
    protected override void LayoutButtonForIsSelected()
    {
        if (SelectedBackground != null)
        {
            SetSpriteVisible(NormalBackground, !IsSelected);
            SetSpriteVisible(SelectedBackground, IsSelected);
        }

        normalSpriteTransform.localPosition = (IsSelected) ? selectedSpriteLocalPosition : normalSpriteLocalPosition;

        if (ActiveSprite != null)
        {
            // The active sprite keeps its cached x and its current z but follows the normal
            // sprite's new y, so pressing does not make it jump vertically.
            activeSpriteTransform.localPosition = new Vector3(activeSpriteLocalPosition.x, normalSpriteTransform.localPosition.y, activeSpriteTransform.localPosition.z);
        }
    }


    protected void InvokeColourSelectedChanged(object sender, ColourSelectedChangedEventArgs e)
    {
        ColourSelectedChanged?.Invoke(sender, e);
    }
}
