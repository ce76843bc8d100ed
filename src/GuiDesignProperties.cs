/*
 * Turns the chosen design resolution into the numbers that the anchor and stretch components scale
 * from: the design width, half of it and the aspect ratio. Awake fills the three public fields, so
 * readers that use them in Start depend on it having run first.
 */
using System;
using UnityEngine;

public class GuiDesignProperties : ApacheComponent
{
    public enum DesignResolutions
    {
        Resolution320_480, Resolution480_320, Resolution640_960, Resolution640_1136, Resolution768_1024, Resolution960_640, Resolution1024_768, Resolution1136_640, Resolution1536_2048, Resolution2048_1536
    }

    public DesignResolutions Resolution = DesignResolutions.Resolution1024_768;
    
    [HideInInspector]
    public int Width;
    
    [HideInInspector]
    public int HalfWidth;
    
    [HideInInspector]
    public float AspectRatio;
    
    public void Awake()
    {
        Width = DesignWidthAsInt();
        // Rounded up, so an odd width gives the larger half; 1024 gives 512.
        HalfWidth = (int)Math.Ceiling(Width / 2d);
        AspectRatio = DesignAspectRatioAsFloat();
    }
    
    /// <summary>
    /// Width over height of the named pair, shared by the sizes with the same shape: 1024_768 and
    /// 2048_1536 both give 1.333. The 640_1136 and 1136_640 entries return 0.5625 and 1.778.
    /// </summary>
    private float DesignAspectRatioAsFloat()
    {
        switch (Resolution)
        {           
            case DesignResolutions.Resolution320_480:
            case DesignResolutions.Resolution640_960:
                return 0.666666667f;
            
            case DesignResolutions.Resolution480_320:
            case DesignResolutions.Resolution960_640:
                return 1.5f;
                         
            case DesignResolutions.Resolution768_1024:
            case DesignResolutions.Resolution1536_2048:
                return 0.75f;
              
            case DesignResolutions.Resolution1024_768:
            case DesignResolutions.Resolution2048_1536:
                return 1.333333333f;

            case DesignResolutions.Resolution640_1136:
                return 0.5625f;
            
            case DesignResolutions.Resolution1136_640:
                return 1.7777777778f;
            
            // Any value outside the listed cases yields 0.
            default:
                return 0;
        }
    }
    
    /// <summary>
    /// Returns the first number in the pair's name as the width in pixels, or 0 for an unlisted
    /// value.
    /// </summary>
    private int DesignWidthAsInt()
    {
        switch (Resolution)
        {
            case DesignResolutions.Resolution320_480:
                return 320;
            
            case DesignResolutions.Resolution480_320:
                return 480;
            
            case DesignResolutions.Resolution640_960:
            case DesignResolutions.Resolution640_1136:
                return 640;
            
            case DesignResolutions.Resolution768_1024:
                return 768;
              
            case DesignResolutions.Resolution960_640:
                return 960;
              
            case DesignResolutions.Resolution1024_768:
                return 1024;

            case DesignResolutions.Resolution1136_640:
                return 1136;
            
            case DesignResolutions.Resolution1536_2048:
                return 1536;
            
            case DesignResolutions.Resolution2048_1536:
                return 2048;
                
            default:
                return 0;
        }
    }
}
