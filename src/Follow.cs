/*
 * Keeps the camera at a fixed world offset above and behind target, easing toward that point each
 * LateUpdate. On Start it also plays a child audio source from a chosen time.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	public float playBeginTime = 22;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public bool shouldRotate;
	
	public Transform target;
	public Follow ()
	{
		}
	
	private void follow ()
	{
		if(target) {
			wantedRotationAngle = target.eulerAngles.y;
			wantedHeight = target.position.y + height;
			
			currentRotationAngle = transform.eulerAngles.y;
			currentHeight = transform.position.y;
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			
			currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
			
			transform.position = target.position;
			// Set the height of the camera
			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
			
			if(shouldRotate){
				transform.LookAt(target);
			}
		}
	}
	float wantedRotationAngle;
	float wantedHeight;
	
	float currentRotationAngle;
	float currentHeight;
	
	Quaternion currentRotation;
	Vector3 velocity;
	
	/// <summary>
	/// LateUpdate runs after every Update, so target has already moved by this point in the frame.
	/// </summary>
	void LateUpdate () {
		newFollow();
	}

    private void newFollow() {
        if (target) {
			// The offset runs along world -Z, not along target's facing. With height 5 and
			// distance 10, the camera sits 5 up and 10 back in Z.
			Vector3 pos = new Vector3(target.position.x, target.position.y + height, target.position.z - distance);
			// The smooth time is heightDamping * deltaTime, about 0.033 s at 2 and 60 fps, so the
			// lag stays short. velocity holds SmoothDamp's state from one frame to the next.
			transform.position = Vector3.SmoothDamp(transform.position, pos, ref velocity, heightDamping * Time.deltaTime);
			if (shouldRotate)
			{
				transform.LookAt(target);
			}
        }
    }

    void Start() {
		// Snaps straight to the offset. Unlike newFollow, this code does not check target, so
		// target must already be assigned.
		Vector3 pos = new Vector3(target.position.x, target.position.y + height, target.position.z - distance);
		transform.position = pos;

        AudioSource musi = GetComponentInChildren<AudioSource>();
        if (musi != null) {
            // A start time beyond the clip's length falls back to 0.
            if (playBeginTime > musi.clip.length) {
                playBeginTime = 0;
            }
            musi.time = playBeginTime;
            musi.Play();
        }
    }
}
