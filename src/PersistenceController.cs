/*
 * Keeps the two tutorial-seen flags as PlayerPrefs integers. A getter is true only for a stored 1,
 * so a key never set reads 0 and means not seen. Each setter writes 1 and saves at once.
 */
using UnityEngine;

/// <summary>
/// What the app remembers between runs, kept in PlayerPrefs and saved at once.
/// </summary>
public static class PersistenceController
{
    private const string HasSeenExteriorTutorialKey = "HasSeenExteriorTutorial";
    private const string HasSeenInteriorTutorialKey = "HasSeenInteriorTutorial";

    public static bool HasSeenExteriorTutorial
    {
        get { return PlayerPrefs.GetInt(HasSeenExteriorTutorialKey) == 1; }
    }

    public static bool HasSeenInteriorTutorial
    {
        get { return PlayerPrefs.GetInt(HasSeenInteriorTutorialKey) == 1; }
    }

    public static void SetHasSeenExteriorTutorial()
    {
        SetFlag(HasSeenExteriorTutorialKey);
    }

    public static void SetHasSeenInteriorTutorial()
    {
        SetFlag(HasSeenInteriorTutorialKey);
    }

    private static void SetFlag(string key)
    {
        PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.Save();
    }
}
