/*
 * Checks that the layout follows the screen's aspect ratio against the design's. Horizontal
 * anchors scale x positions, and stretches scale widths, by the ratio of the two, and both are
 * worked out again after a resize. Some tests build bare objects through Engine.Play instead of
 * loading an app scene.
 */
using System;
using UnityEngine;
using Xunit;

public class LayoutTests : Play
{
    [Fact]
    public void AnchorsAndStretchesFollowTheAspectAgainAfterResize()
    {
        // At 4:3 the layout is as designed. At 16:9 the factor is 1.778 / 1.333, so -460 becomes
        // -613.3, rounded away from the centre to -614, and the 1024 bar becomes 1365.3, rounded
        // up to 1366.
        Start(AppController.Scenes.Exterior, true, "--screen", "2048x1536");
        Transform tutorialButton = Player.Find("TutorialButton", false).transform;
        Assert.Equal(-460, tutorialButton.localPosition.x);
        Assert.Equal(1024, Get<UISprite>("MainView/Bar").width);

        Run("screen 2560 1440", "wait 0.2");
        Assert.Equal(-614, tutorialButton.localPosition.x);
        Assert.Equal(400, Player.Find("FeaturesButton", false).transform.localPosition.x);
        Assert.Equal(1366, Get<UISprite>("MainView/Bar").width);
        Assert.Equal(1266, Get<UISprite>("InstructionsBackground").width);

        // The test requires exactly -460 again, whereas scaling -614 by 0.75 would give -460.5,
        // which rounds away to -461.
        Run("screen 2048 1536", "wait 0.2");
        Assert.Equal(-460, tutorialButton.localPosition.x);
    }

    /// <summary>
    /// Each design resolution gives its width, half of it and width over height, for example 1024 /
    /// 768 = 1.333; an unknown value gives zeros. Awake is called directly on an instance made with
    /// new.
    /// </summary>
    [Theory]
    [InlineData(GuiDesignProperties.DesignResolutions.Resolution1024_768, 1024, 512, 1.333333333f)]
    [InlineData(GuiDesignProperties.DesignResolutions.Resolution320_480, 320, 160, 0.666666667f)]
    [InlineData(GuiDesignProperties.DesignResolutions.Resolution640_1136, 640, 320, 0.5625f)]
    [InlineData(GuiDesignProperties.DesignResolutions.Resolution1136_640, 1136, 568, 1.7777777778f)]
    [InlineData((GuiDesignProperties.DesignResolutions)99, 0, 0, 0f)]
    public void DesignPropertiesGiveWidthHalfWidthAndRatio(GuiDesignProperties.DesignResolutions resolution, int width, int halfWidth, float ratio)
    {
        var design = new GuiDesignProperties { Resolution = resolution };
        design.Awake();
        Assert.Equal((width, halfWidth, ratio), (design.Width, design.HalfWidth, design.AspectRatio));
    }

    [Fact]
    public void AnchorRoundsAwayFromCentreAndKeepsZeroCentred()
    {
        // A 1280x720 screen gives 1.778 against the design's 1.333; y and a zero x are left alone.
        Player.Setup("--screen", "1280x720");
        float[] xs = { -100, 100, 0 };
        GameObject[] anchored = new GameObject[3];
        Engine.Play("Anchors", () =>
        {
            var design = new GameObject("Design").AddComponent<GuiDesignProperties>();
            for (int i = 0; i < 3; i++)
            {
                anchored[i] = new GameObject("Anchored" + i);
                anchored[i].transform.localPosition = new Vector3(xs[i], 5, 0);
                anchored[i].AddComponent<GuiHorizontalAnchor>().DesignProperties = design;
            }
        });
        Engine.Step();
        // 1.778 / 1.333 * 100 = 133.3, rounded away from the centre.
        Assert.Equal(-134, anchored[0].transform.localPosition.x);
        Assert.Equal(134, anchored[1].transform.localPosition.x);
        Assert.Equal(new Vector3(0, 5, 0).ToString(), anchored[2].transform.localPosition.ToString());
    }

    [Fact]
    public void StretchKeepsShareOrMarginAndNeedsAWidget()
    {
        Player.Setup("--screen", "1280x720");
        UISprite[] widgets = new UISprite[2];
        Engine.Play("Stretches", () =>
        {
            var design = new GameObject("Design").AddComponent<GuiDesignProperties>();
            // Widgets are stored by enum value, so the two scale methods must be 0 and 1 to fit
            // the array.
            foreach (GuiHorizontalStretch.ScaleMethods method in Enum.GetValues<GuiHorizontalStretch.ScaleMethods>())
            {
                var widget = new GameObject(method.ToString()).AddComponent<UISprite>();
                widget.width = 512;
                var stretch = widget.gameObject.AddComponent<GuiHorizontalStretch>();
                stretch.DesignProperties = design;
                stretch.ScaleMethod = method;
                widgets[(int)method] = widget;
            }
        });
        Engine.Step();
        // 1.778 / 1.333 * 1024 = 1365.3: half of it, or it less the 512 margin.
        Assert.Equal(683, widgets[(int)GuiHorizontalStretch.ScaleMethods.Percentage].width);
        Assert.Equal(854, widgets[(int)GuiHorizontalStretch.ScaleMethods.PixelDifference].width);

        // Adding a stretch to an object without a widget throws, with the object's name in quotes
        // in the message.
        Exception missing = Record.Exception(() => new GameObject("Bare").AddComponent<GuiHorizontalStretch>());
        Assert.Contains("\"Bare\"", missing.Message);
    }
}
