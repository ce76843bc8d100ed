/*
 * Keeps one colour panorama loaded under this object and swaps it on request. A swap destroys the
 * current panorama and waits frames while unused assets are unloaded and memory is collected. It
 * then instantiates the new prefab from Resources, names it, parents it here and points the
 * camera's touch orbit at it. Awake loads Black when none is chosen, skipping the redundancy check
 * so the initial choice still loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Apache.Shared;
using UnityEngine;

public class IntPanoramasController : ApacheComponent {
    /// <summary>
    /// {0} is the enum value plus one, so Black loads "Prefabs/Panorama #1", Red loads #2 and Beige
    /// loads #3.
    /// </summary>
    private const string PanoramaResourcesLocation = "Prefabs/Panorama #{0}";
    private const string PanoramaName = "Panorama #{0}";
    public enum Panoramas {None = -1, Black, Red, Beige}
    public Panoramas ActivePanorama;
    public IntPanoramaComponent ActivePanoramaComponent;

    #region Unity Events
    protected void Awake() {
        if (ActivePanorama == Panoramas.None) {
            ActivePanorama = Panoramas.Black;
        }

        // A panorama already assigned in the scene is kept rather than reloaded.
        if (ActivePanoramaComponent == null) {
            SetPanorama(ActivePanorama, false);
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// The public overload always skips loading when the panorama is already active.
    /// </summary>
    public void SetPanorama(Panoramas aPanorama, Action onComplete = null) {
        SetPanorama(aPanorama, true, onComplete);
    }
    #endregion

    #region Private Methods
    private void SetPanorama(Panoramas aPanorama, bool checkRedundantSet, Action onComplete = null) {

        // Re-selecting the active colour loads nothing, but still calls onComplete.
        if (checkRedundantSet && ActivePanorama == aPanorama) {
            if (onComplete != null) {
                onComplete.Invoke();
            }
            return;
        }

        // A swap still under way is stopped, so only the latest panorama is instantiated.
        StopAllCoroutines();
        StartCoroutine(SetPanoramaCoroutine(aPanorama, onComplete));
    }

    private IEnumerator SetPanoramaCoroutine(Panoramas aPanorama, Action onComplete) {
        // Unloading finishes before ActivePanorama changes, so the load step reads the new value.
        yield return StartCoroutine(UnloadActivePanoramaCoroutine());
        ActivePanorama = aPanorama;
        yield return StartCoroutine(LoadActivePanorama(onComplete));
        yield break;
    }

    private IEnumerator LoadActivePanorama(Action onComplete) {
        var panoramaNumber = (int)ActivePanorama + 1;
        var panoramaName = string.Format(PanoramaName, panoramaNumber);
        var panoramaGamo = (GameObject)Instantiate(Resources.Load(string.Format(PanoramaResourcesLocation, panoramaNumber)));
        panoramaGamo.name = panoramaName;
        panoramaGamo.transform.parent = transform;
        // Relies on IntCameraRotationController.Instance having been set in that component's
        // Awake.
        IntCameraRotationController.Instance.touchOrbit.target = panoramaGamo.transform;

        ActivePanoramaComponent = panoramaGamo.GetComponent<IntPanoramaComponent>();

        // onComplete runs in the same frame the panorama is instantiated.
        if (onComplete != null) {
            onComplete.Invoke();
        }

        yield break;
    }

    private IEnumerator UnloadActivePanoramaCoroutine() {

        if (ActivePanoramaComponent == null) {
            yield break;
        }

        // Destroy is deferred to the end of the frame, so the waits let UnloadUnusedAssets find
        // the old prefab's assets unreferenced.
        Destroy(ActivePanoramaComponent.gameObject);
        ActivePanoramaComponent = null;
        yield return new WaitForEndOfFrame();
        Resources.UnloadUnusedAssets();
        yield return new WaitForEndOfFrame();
        GC.Collect();
        yield return new WaitForEndOfFrame();
    }
    #endregion
}
