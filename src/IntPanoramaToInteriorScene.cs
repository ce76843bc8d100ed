/*
 * Loads the scene named Interior as soon as this component starts.
 */
using Apache.Shared;
using UnityEngine;

public class IntPanoramaToInteriorScene : MonoBehaviour {
    private const string InteriorSceneName = "Interior";

    protected void Start() {
        Application.LoadLevel(InteriorSceneName);
    }
}
