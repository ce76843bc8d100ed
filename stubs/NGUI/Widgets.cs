// Stand-in for the NGUI widget kit: widgets with width, colour and alpha, labels, textures, panels
// and atlases with a replacement. Nothing is drawn; the values are what a renderer would read.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public Color color = Color.white;

    public float alpha
    {
        get => color.a;
        set => color = new Color(color.r, color.g, color.b, value);
    }
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
}
