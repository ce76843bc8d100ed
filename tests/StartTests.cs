/*
 * Tests how the player starts up and how screen size and dpi pick the GUI and atlas. Each test
 * configures the player through the Play base class, runs or starts a scene, and then checks the
 * scene objects, the output log or the detected device type. The atlas tests also check that an
 * atlas replacement is cleared once another scene loads.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void StartGoesFromWelcomeThroughLoadingToExterior()
    {
        Player.Start();
        Run("wait 0.1");
        // StartsWith lets later output follow, but the first three scene lines must appear in this
        // order.
        Assert.StartsWith("scene: Welcome\nscene: Loading\nscene: Exterior\n", Output.ToString());
        Assert.NotNull(Get<ExtSceneController>("SceneController"));
    }

    [Fact]
    public void PhoneGetsPhoneGuiAndTabletSdAtlasIsClearedWhenSceneGoes()
    {
        // A 1080x1920 screen at 440 dpi is expected to count as a phone.
        Start(AppController.Scenes.Exterior, true, "--screen", "1080x1920", "--dpi", "440");
        Assert.True(Active("GuiController/GUI Phone"));
        Assert.Equal("ExtAtlasPhoneHD", Get<ExtGuiController>("GuiController").ReferenceAtlasSmartphone.replacement.name);

        Start(AppController.Scenes.Exterior, true, "--screen", "1024x768", "--dpi", "132");
        // The atlas is kept from before the scene load so that the same object is checked
        // afterwards.
        UIAtlas atlas = Get<ExtGuiController>("GuiController").ReferenceAtlasTablet;
        Assert.True(Active("GuiController/GUI Tablet"));
        Assert.Equal("ExtAtlasTabletSD", atlas.replacement.name);
        Scenes.Load(AppController.Scenes.Loading);
        Assert.Null(atlas.replacement);
    }

    /// <summary>
    /// Android with dpi 0, and desktop even at 440 dpi, both come out as Tablet.
    /// </summary>
    [Theory]
    [InlineData("android", "1080x1920", 0, GuiDeviceController.DeviceTypes.Tablet)]
    [InlineData("desktop", "640x480", 440, GuiDeviceController.DeviceTypes.Tablet)]
    public void UnknownDpiOrDesktopCountsAsTablet(string platform, string screen, int dpi, GuiDeviceController.DeviceTypes expected)
    {
        Player.Setup("--platform", platform, "--screen", screen, "--dpi", dpi.ToString());
        Redetect();
        Assert.Equal(expected, GuiDeviceController.DeviceType);
    }

    [Fact]
    public void TabletTallerThanSdGetsHd()
    {
        // A 1024x1536 tablet gets the HD atlas, where the 1024x768 tablet above got SD.
        Start(AppController.Scenes.Interior, true, "--screen", "1024x1536", "--dpi", "264");
        Assert.Equal("IntAtlasTabletHD", Get<IntGuiController>("GuiController").ReferenceAtlasTablet.replacement.name);
    }

    [Fact]
    public void MissingGuiResourceFails()
    {
        Player.Setup();
        // No GUI resource with the "Menu" prefix is present, so playing the scene must throw
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => Engine.Play("Menu", () => new GameObject("GuiController").AddComponent<MenuGuiController>()));
    }

    /// <summary>
    /// This controller skips the atlas but asks for a GUI, which exercises only the GUI loading
    /// path.
    /// </summary>
    private class MenuGuiController : GuiControllerBase
    {
        protected override string AssetPrefix => "Menu";
        protected override bool ShouldLoadAtlas => false;
        protected override bool ShouldLoadGui => true;
        protected override void GetGuiComponent(GameObject gamo) { }
    }
}
