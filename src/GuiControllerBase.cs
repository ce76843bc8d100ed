/*
 * Chooses the phone or tablet GUI and an SD or HD atlas for the current device, then loads them
 * from Resources. Awake sets the static ActiveGui and ActiveResolution and picks the matching
 * reference atlas. It keeps a replacement that is already set or, if the subclass asks, loads one.
 * It then instantiates the GUI prefab if the subclass asks and hands it to GetGuiComponent.
 * OnDestroy clears the replacement unless one was found preset.
 */
using UnityEngine;

public abstract class GuiControllerBase : ApacheComponent
{
    public delegate void GuiEventHandler();
    
    public enum Guis
    {
        /// <summary>
        /// Values match DeviceTypes so Awake can cast the device type straight across.
        /// </summary>
        Phone = (int)GuiDeviceController.DeviceTypes.Phone,
        Tablet = (int)GuiDeviceController.DeviceTypes.Tablet
    }
    
    public enum Resolutions
    {
        Sd, Hd
    }
    
    private const string GuiResourcesLocation = "{0}GUI {1}";
    private const string AtlasResourcesLocation = "Atlases/{0}Atlas #1 {1} {2}";
    private const string GuiGameObjectName = "GUI {0}";
    
    [HideInInspector]
    public UIAtlas ReferenceAtlasSmartphone;
    
    [HideInInspector]
    public UIAtlas ReferenceAtlasTablet;
    
    protected virtual string AssetPrefix
    {
        get { return string.Empty; }
    }

    
    private UIAtlas referenceAtlas;
    
    /// <summary>
    /// Static, so once any instance finds a preset replacement, no instance clears the replacement
    /// on destroy afterwards; nothing here resets it.
    /// </summary>
    private static bool shouldPersistReferenceAtlasReplacement = false;

    protected abstract bool ShouldLoadAtlas { get; }
    
    protected abstract bool ShouldLoadGui { get; }

    public static Guis ActiveGui { get; set; }
    
    public new static Resolutions ActiveResolution { get; set; }
	
    protected virtual int TabletSdHeight { get { return TabletSdHeightConst; } }
    private const int TabletSdHeightConst = 768;
	
    protected virtual void Awake()
    {
        ActiveGui = (Guis)GuiDeviceController.DeviceType;
        // Phones are always Hd; a tablet is Hd only above TabletSdHeight, so 768 pixels high gives
        // Sd and 1536 gives Hd.
        ActiveResolution = (Guis.Phone == ActiveGui || Screen.height > TabletSdHeight) ? Resolutions.Hd : Resolutions.Sd;
        referenceAtlas = (Guis.Phone == ActiveGui) ? ReferenceAtlasSmartphone : ReferenceAtlasTablet;
        if (referenceAtlas != null && referenceAtlas.replacement != null)
        {
            shouldPersistReferenceAtlasReplacement = true; 
        }
        else if (ShouldLoadAtlas)
        {
            LoadAtlas();
        }
        
        if (ShouldLoadGui)
        {
            LoadGui();
        }
    }
    
    protected override void OnDestroy()
    {
        Unload();
    }
    
    protected void LoadAtlas()
    {
        if (referenceAtlas == null)
        {
            return;
        }
        
        string resolution = ActiveResolution.ToString().ToUpper();
        // With no prefix, a tablet at Sd loads "Atlases/Atlas #1 Tablet SD"; a non-empty prefix is
        // followed by a space.
        GameObject atlasGO = Resources.Load(string.Format(AtlasResourcesLocation, !string.IsNullOrEmpty(AssetPrefix) ? AssetPrefix + " " : string.Empty, ActiveGui, resolution)) as GameObject;
        referenceAtlas.replacement = atlasGO.GetComponent<UIAtlas>();
    }
    
    protected void LoadGui()
    {
        // With no prefix, a phone loads "GUI Phone", and the instance is renamed to match and
        // parented under this controller.
        GameObject guiGO = Instantiate(Resources.Load(string.Format(GuiResourcesLocation, !string.IsNullOrEmpty(AssetPrefix) ? AssetPrefix + " " : string.Empty, ActiveGui))) as GameObject;
        
        guiGO.name = string.Format(GuiGameObjectName, ActiveGui);
        guiGO.transform.parent = this.transform;
        
        GetGuiComponent(guiGO);
    }

    protected abstract void GetGuiComponent(GameObject gamo);
    
    private void Unload()
    {
        if (!shouldPersistReferenceAtlasReplacement && referenceAtlas != null)
        {
            referenceAtlas.replacement = null;
        }
    }
}
