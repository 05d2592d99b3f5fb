/*
 * Fades the alpha of a mesh material's colour between numMin and numMax over numTime seconds. It
 * rises while the last SetBool call passed true and falls otherwise. On passing either bound it
 * clamps the alpha, then disables its BlurBehind and itself.
 */
using UnityEngine;

public class CameraMask : MonoBehaviour
{
    private BlurBehind blurBehind;
    public float numTime = 1.0f;
    public MeshRenderer m_mesh;
    public float numMin;
    public float numMax;
    private float _num;

    private bool isActive;
    private Color baseColor;
	// Use this for initialization
	void Awake () {
        baseColor = m_mesh.material.GetColor("_Color");
        blurBehind = GetComponent<BlurBehind>();
	}
	
	// Update is called once per frame
	void Update () {
	    if (m_mesh != null)
	    {
            // Alpha is read back from the material each frame, so a fade resumes from wherever the
            // colour stands. RGB always comes from the colour captured in Awake.
            _num = m_mesh.material.GetColor("_Color").a;
	        if (isActive)
	        {
	            // Speed is the full range per numTime. For example, min 0.2, max 0.8 and numTime 2
	            // give 0.3 per second.
	            _num += (numMax - numMin)*Time.deltaTime/numTime;

                m_mesh.material.SetColor("_Color", new Color(baseColor.r, baseColor.g, baseColor.b, _num));
	            if (_num > numMax)
	            {
	                _num = numMax;
                    m_mesh.material.SetColor("_Color", new Color(baseColor.r, baseColor.g, baseColor.b, _num));
	                blurBehind.enabled = false;
	                enabled = false;
	            }
	        }
	        else
	        {
	            _num -= (numMax - numMin)*Time.deltaTime/numTime;
                m_mesh.material.SetColor("_Color", new Color(baseColor.r, baseColor.g, baseColor.b, _num));
	            if (_num < numMin)
	            {
	                _num = numMin;
                    m_mesh.material.SetColor("_Color", new Color(baseColor.r, baseColor.g, baseColor.b, _num));
	                blurBehind.enabled = false;
	                enabled = false;
	            }
	        }
	    }
	}

    public void SetBool(bool mBool)
    {
        isActive = mBool;
    }
}
