using UnityEngine;

/// <summary>
/// Button with the app's tap sound; its label takes the active colour while pressed.
/// </summary>
public class AppGuiButton : GuiButton
{
    public UILabel UiLabel;
    protected Color normalColour;
    protected Color activeColour;

    protected virtual void Awake()
    {
        if (UiLabel != null)
        {
            normalColour = UiLabel.color;
            activeColour = Color.white;
        }
    }

    public override void OnPress(bool isDown)
    {
        base.OnPress(isDown);

        if (UiLabel != null)
        {
            UiLabel.color = isDown ? activeColour : normalColour;
        }
    }

    protected override void PlayPressSound()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffects.Tap);
    }
}
