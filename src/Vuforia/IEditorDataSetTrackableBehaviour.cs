namespace Vuforia
{
    /// <summary>
    /// Interface for DataSetTrackableBehaviours for editor.
    /// </summary>
    public interface IEditorDataSetTrackableBehaviour : IEditorTrackableBehaviour
    {
        string DataSetName { get; }

        string DataSetPath { get; }

        /// <summary>
        /// The bool result tells callers whether the path was accepted.
        /// </summary>
        bool SetDataSetPath(string dataSetPath);
    }
}
