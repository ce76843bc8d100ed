/*
 * Scene build indices and a flag requesting fade-in on scene start.
 */
using UnityEngine;
using Apache.Shared;

public static class AppController {
    public enum Scenes {Welcome = 0, Loading, Exterior, Interior}
    public static bool ShouldFadeInSceneOnStart = false;
}
