using UnityEngine;

public static class WebController
{
    /// <summary>
    /// Placeholder address of the printable target image.
    /// </summary>
    private const string TargetUrl = "https://target.example.com/ar-target.pdf";

    public static void OpenTargetUrl()
    {
        Application.OpenURL(TargetUrl);
    }
}
