/*
 * A colour swatch button that stays selected once selected, because clicking a selected button
 * does nothing. Selecting it moves the swatch sprite from NormalSpriteY to SelectedSpriteY and
 * swaps the background sprites. Pressing it swaps NormalSprite for the optional ActiveSprite.
 * Besides the base SelectedChanged event it raises ColourSelectedChanged, which also carries the
 * button so a listener can tell which swatch it was.
 */
using System;
using UnityEngine;

public class ExtGuiColourSelectableButton : AppGuiSelectableButton {
    public UISprite NormalBackground;
    public UISprite SelectedBackground;

    public float NormalSpriteY;
    public float SelectedSpriteY;

    private Transform normalSpriteTransform;
    /// <summary>
    /// Null when ActiveSprite is not assigned; every use is guarded by an ActiveSprite check.
    /// </summary>
    private Transform activeSpriteTransform;

    private Vector3 normalSpriteLocalPosition;
    private Vector3 activeSpriteLocalPosition;
    private Vector3 selectedSpriteLocalPosition;



    /// <summary>
    /// Caches positions from the layout at start: the normal sprite keeps its X and Z and takes one
    /// of the two Y values. Without an ActiveSprite, the cached active position falls back to the
    /// normal one. The layout is applied first, and then the active sprite is hidden until a press.
    /// </summary>
    protected override void Start() {
        normalSpriteTransform = NormalSprite.transform;
        if (ActiveSprite != null) {
            activeSpriteTransform = ActiveSprite.transform;
        }

        normalSpriteLocalPosition = new Vector3(normalSpriteTransform.localPosition.x, NormalSpriteY, normalSpriteTransform.localPosition.z);
        activeSpriteLocalPosition = ActiveSprite != null ? activeSpriteTransform.localPosition : normalSpriteLocalPosition;
        
        selectedSpriteLocalPosition = new Vector3(normalSpriteTransform.localPosition.x, SelectedSpriteY, normalSpriteTransform.localPosition.z);
        
        LayoutButtonForIsSelected();
        
        SetSpriteVisible(ActiveSprite, false);
    }

    public override void OnPress(bool isDown) {
        if (isDown) {
            if (ActiveSprite != null) {
                SetSpriteVisible(NormalSprite, false);
                SetSpriteVisible(ActiveSprite, true);
            }

            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffects.Tap);
        }
        else {
            if (ActiveSprite != null) {
                SetSpriteVisible(ActiveSprite, false);
                SetSpriteVisible(NormalSprite, true);
            }
        }
    }

    public override void OnClick() {
        // Because of the early return, this path only ever selects; deselection comes from
        // outside, for example ExtGuiArColourView deselecting the other buttons.
        if (IsSelected) {
            return;
        }
        
        SetSelected(!IsSelected);

        InvokeSelectedChanged(this, new SelectedChangedEventArgs(IsSelected));
        InvokeColourSelectedChanged(this, new ColourSelectedChangedEventArgs(this, IsSelected));
    }

    /// <summary>
    /// Uses the transforms and positions cached in Start. Example: with NormalSpriteY 0 and
    /// SelectedSpriteY 10, the swatch sits at y 10 when selected, and the active sprite moves to
    /// the same y while keeping its cached X and current Z.
    /// </summary>
    protected override void LayoutButtonForIsSelected() {
        // The backgrounds are swapped only when a selected background is assigned.
        if (SelectedBackground != null) {
            SetSpriteVisible(NormalBackground, !IsSelected);
            SetSpriteVisible(SelectedBackground, IsSelected);
        }

        normalSpriteTransform.localPosition = IsSelected ? selectedSpriteLocalPosition : normalSpriteLocalPosition;
        
        if (ActiveSprite != null) {
            activeSpriteTransform.localPosition = new Vector3(activeSpriteLocalPosition.x, normalSpriteTransform.localPosition.y, activeSpriteTransform.localPosition.z);
        }
    }
    
    protected void InvokeColourSelectedChanged(object sender, ColourSelectedChangedEventArgs e) {
        // Skips the raise when nothing is subscribed.
        if (ColourSelectedChanged != null) {
            ColourSelectedChanged(sender, e);
        }
    }

    public event EventHandler<ColourSelectedChangedEventArgs> ColourSelectedChanged;

    public class ColourSelectedChangedEventArgs : EventArgs {
        public ExtGuiColourSelectableButton Button;
        public bool IsSelected;
        
        public ColourSelectedChangedEventArgs(ExtGuiColourSelectableButton button, bool isSelected) {
            Button = button;
            IsSelected = isSelected;
        }
    }
}
