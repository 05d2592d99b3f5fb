/*
 * Makes the attached camera render a depth texture, including in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class EnableCameraDepthTexture : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GetComponent<Camera>().depthTextureMode = DepthTextureMode.Depth;
	}
}
