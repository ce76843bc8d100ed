/// <summary>
/// Selectable button with a label and the app's tap sound.
/// </summary>
public class AppGuiSelectableButton : GuiSelectableButton
{
    public UILabel UiLabel;

    protected override void PlayPressSound()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffects.Tap);
    }
}
