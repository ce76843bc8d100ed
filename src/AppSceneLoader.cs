using UnityEngine;

/// <summary>
/// Loads the next scene as soon as this object starts: Welcome's goes to Loading, Loading's to
/// Exterior.
/// </summary>
public class AppSceneLoader : MonoBehaviour {
    public AppController.Scenes Scene;

    protected void Start() {
        Application.LoadLevel((int)Scene);
    }
}
