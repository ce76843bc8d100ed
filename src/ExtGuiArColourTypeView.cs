/// <summary>
/// A GuiView with no behaviour of its own; ExtGuiArColourView shows and hides two of these as
/// alternate colour sets.
/// </summary>
public class ExtGuiArColourTypeView : GuiView {
}
