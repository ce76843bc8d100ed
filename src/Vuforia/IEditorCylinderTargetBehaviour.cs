namespace Vuforia
{
    /// <summary>
    /// Interface for CylinderTargetBehaviour for editor.
    /// </summary>
    public interface IEditorCylinderTargetBehaviour : IEditorDataSetTrackableBehaviour
    {
        /// <summary>
        /// Editor hook binding this behaviour to a runtime cylinder target.
        /// </summary>
        void InitializeCylinderTarget(Vuforia.CylinderTarget cylinderTarget);

        void SetAspectRatio(float topRatio, float bottomRatio);
    }
}
