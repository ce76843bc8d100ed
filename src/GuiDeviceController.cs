/*
 * Classifies the device as a phone or a tablet once, in the static constructor. On Android and
 * iPhone players it measures the screen diagonal in inches; every other platform counts as a
 * tablet. DeviceType has a public setter, so it can be overridden later.
 */
using UnityEngine;

public static class GuiDeviceController
{
    public enum DeviceTypes
    {
        None = -1, Phone, Tablet
    }
    
    public const DeviceTypes DefaultDeviceType = DeviceTypes.Tablet;
    
    private const float TabletMinimumSizeInInches = 6.5f;
    
    static GuiDeviceController()
    {
		DeviceType = GetDeviceType();
    }
	
	public static DeviceTypes DeviceType { get; set; }
	
    private static DeviceTypes GetDeviceType()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return (IsTablet()) ? DeviceTypes.Tablet : DeviceTypes.Phone;
        }

        return DeviceTypes.Tablet;
    }
    
    private static bool IsTablet()
    {
        float dpi = Screen.dpi;
        float screenWidthInInches = Screen.width / dpi;
        float screenHeightInInches = Screen.height / dpi;
        
        // At 132 dpi, a 1024x768 screen is about 7.76 by 5.82 inches, which gives a 9.7-inch
        // diagonal and counts as a tablet.
        float deviceDiagonalInInches =
            Mathf.Sqrt(Mathf.Pow(screenWidthInInches, 2) + Mathf.Pow(screenHeightInInches, 2));
        
        return deviceDiagonalInInches >= TabletMinimumSizeInInches;
    }
}
