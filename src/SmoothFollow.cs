using UnityEngine;
 
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
 
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	void LateUpdate ()
	{
		// With no target the camera stays where it was.
		if (!target)
			return;
 
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
 
		// Lerp factor is damping times deltaTime; at 60 fps and rotationDamping 3, each frame
		// closes about 5% of the gap.
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
 
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
 
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
 
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Yaw moves toward the target's yaw, e.g. target at 30 degrees pulls the camera to 30,
		// then it sits distance units back.
		transform.position -= currentRotation * Vector3.forward * distance;
 
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
 
		// Always look at the target
		transform.LookAt (target);
	}
}
