using System.Collections.Generic;

namespace Vuforia
{
    /// <summary>
    /// Handler for ReconstructionBehaviours after level load.
    /// </summary>
    public interface ILoadLevelEventHandler
    {
        /// <summary>
        /// Receives the trackables kept alive across a level load.
        /// </summary>
        void OnLevelLoaded(IEnumerable<TrackableBehaviour> keptAliveTrackables);
        /// <summary>
        /// Receives the trackables disabled as duplicates.
        /// </summary>
        void OnDuplicateTrackablesDisabled(IEnumerable<TrackableBehaviour> disabledTrackables);
    }
}
