namespace Vuforia
{
    /// <summary>
    /// Interface for MultiTargetBehaviours for editor.
    /// </summary>
    public interface IEditorMultiTargetBehaviour : IEditorDataSetTrackableBehaviour
    {
        /// <summary>
        /// Editor hook binding this behaviour to a runtime multi-target.
        /// </summary>
        void InitializeMultiTarget(Vuforia.MultiTarget multiTarget);
    }
}
