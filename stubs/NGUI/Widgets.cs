// Stand-in for NGUI's widgets and panel (no drawing here): they keep the values the game sets.
// Prefab field names: UIWidget color, width, height; UILabel text; UISprite spriteName, fillAmount,
// flip; UITexture mainTexture; UIPanel m_alpha; UISlider value.
using UnityEngine;

// Anything with an alpha that tweens and the game can fade.
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

// A rectangle of the interface with a colour and a size in pixels.
public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    // The alpha of the colour.
    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // Width and height in the widget's own space.
    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }
}

public class UILabel : UIWidget
{
    // Kept as given, colour tags such as [ff0000] included.
    public string text = "";
}

public class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both
    }

    public Flip flip = Flip.Nothing;

    // How much of a filled sprite shows, 0 to 1.
    public float fillAmount = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

// Holds widgets; its alpha fades all of them (here it is only kept).
public class UIPanel : UIRect
{
    [SerializeField]
    float m_alpha = 1f;

    public override float alpha
    {
        get { return m_alpha; }
        set { m_alpha = Mathf.Clamp01(value); }
    }
}

public class UISlider : MonoBehaviour
{
    // The fill of the bar, 0 to 1.
    public float value = 1f;
}
