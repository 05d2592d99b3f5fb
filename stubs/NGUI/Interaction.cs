// Stand-in for NGUI's input components: they react to the OnPress(bool) and OnClick messages the
// host sends to the clicked object. Prefab field names: UIButton m_normalSprite; UIToggle group,
// startsActive.
using System.Collections.Generic;
using UnityEngine;

// Knows the camera that draws the interface and the object under the pointer.
public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> s_cameras = new List<UICamera>();

    // The object the pointer is over (the host sets it before it sends a click).
    public static GameObject hoveredObject;

    // The Camera beside the first enabled UICamera.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in s_cameras)
            {
                if (c != null && c.isActiveAndEnabled)
                {
                    return c.GetComponent<Camera>();
                }
            }
            return null;
        }
    }

    void OnEnable()
    {
        if (!s_cameras.Contains(this))
        {
            s_cameras.Add(this);
        }
    }

    void OnDisable()
    {
        s_cameras.Remove(this);
    }
}

// Runs its onClick list when clicked while enabled.
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField]
    string m_normalSprite = "";

    // Clickable: the component is enabled and its collider, if any, too. Setting it switches the
    // collider, or the component when there is none.
    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value)
            {
                return;
            }
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
                if (value)
                {
                    enabled = true;
                }
            }
            else
            {
                enabled = value;
            }
        }
    }

    // The sprite shown when the button is at rest: setting it shows it on the button's UISprite.
    public string normalSprite
    {
        get { return m_normalSprite; }
        set
        {
            m_normalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }

    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

// Hands the object's click and press messages to delegates the game sets in code.
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    // The object's listener, added if it has none.
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }
}

// An on/off switch; toggles sharing a non-zero group are radio buttons: at most one is on, and a
// click only turns one on.
public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> s_toggles = new List<UIToggle>();

    // The toggle whose onChange is running.
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool m_isActive;
    bool m_started;

    // Before Start this is startsActive. In a group, turning a toggle off by hand is ignored.
    public bool value
    {
        get { return m_started ? m_isActive : startsActive; }
        set
        {
            if (!m_started)
            {
                startsActive = value;
            }
            else if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    void Awake()
    {
        s_toggles.Add(this);
    }

    void OnDestroy()
    {
        s_toggles.Remove(this);
    }

    // Takes on startsActive and runs onChange with it.
    void Start()
    {
        if (m_started)
        {
            return;
        }
        m_isActive = !startsActive;
        m_started = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    void Set(bool state)
    {
        if (!m_started)
        {
            m_isActive = state;
            startsActive = state;
            return;
        }
        if (m_isActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (UIToggle other in s_toggles.ToArray())
            {
                if (other != this && other != null && other.group == group)
                {
                    other.Set(false);
                }
            }
        }
        m_isActive = state;
        // A change made by another toggle's onChange does not run this one's.
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

// Centres its object in the scroll view through the UICenterOnChild above it when clicked, then
// raises ActionCenterTarget with its transform.
public class UICenterOnClick : MonoBehaviour
{
    public event System.Action<Transform> ActionCenterTarget;

    void OnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        if (center != null && center.enabled)
        {
            center.CenterOn(transform);
        }
        if (ActionCenterTarget != null)
        {
            ActionCenterTarget(transform);
        }
    }
}
