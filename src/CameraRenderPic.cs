/*
 * Renders this object's camera into a 512 by 512 RenderTexture with a 32-bit depth buffer and
 * shows it on a given UITexture. The texture is destroyed when replaced or when this object is
 * destroyed.
 */
using UnityEngine;

public class CameraRenderPic : MonoBehaviour
{
    private Camera m_Cam;

    private UITexture m_Texture;

    private RenderTexture _tex;
    private float pTime;
    private int moveType;

    // Use this for initialization
    void Awake()
    {
        m_Cam = gameObject.GetComponent<Camera>();
    }

    public void SetTexture(UITexture mTex, int mIndex)
    {
        m_Texture = mTex;
        // Nothing happens when either the camera or the UITexture is missing.
        if (m_Cam != null&&m_Texture!=null)
        {
            // The target of an earlier call is let go first.
            if (_tex != null)
            {
                Destroy(_tex);
            }
            _tex = new RenderTexture(512, 512, 32);
            m_Cam.targetTexture = _tex;
            m_Texture.mainTexture = _tex;
        }
    }

    void OnDestroy()
    {
        if (_tex != null)
        {
            Destroy(_tex);
        }
    }
}
