/*
 * Keeps both fighters framed: each LateUpdate it aims at their midpoint from behind along its
 * current yaw, backs off by their separation, and eases its height toward a fixed offset above the
 * midpoint.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Obronia's Battle Camera")]
public class SanjaysBattleCamera : MonoBehaviour {
	
	public Transform target1;
	public Transform target2;
	public float rotationDamping;	
	public float distance = 10.0f;
	public float minDistance = 5.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	
	void LateUpdate() {
		
		if (!target1 || !target2)
			return;
		
		Vector3 focus = (target1.position + target2.position) / 2;
		
		float dist = Vector3.Distance(target1.position, target2.position);
		
		// The separation is floored at minDistance; for example, fighters 3 apart with minDistance
		// 5 give a distance of 5.
		distance = dist > minDistance ? dist : minDistance;
	
		
		float wantedHeight = focus.y + height;
		float rotAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		Quaternion currentRotation = Quaternion.Euler (0, rotAngle, 0);	
			
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime );		

		transform.position = focus;
		transform.position -= currentRotation * Vector3.forward * distance;
		// The height is set after the horizontal placement, so only vertical motion is smoothed.
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

		transform.LookAt(focus);
	}
}
