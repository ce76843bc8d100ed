/*
 * Records the label's initial colour as normal and black as the active colour.
 */
using UnityEngine;

public class IntGuiExteriorTourButton : AppGuiButton
{
    protected override void Awake()
    {
        if (UiLabel != null)
        {
            normalColour = UiLabel.color;
            activeColour = Color.black;
        }
    }
}
