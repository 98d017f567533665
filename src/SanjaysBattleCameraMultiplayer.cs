using UnityEngine;

public class SanjaysBattleCameraMultiplayer : MonoBehaviour {
    // The target we are following
    public Transform target1;
    public Transform target2;
    // The distance in the x-z plane to the target
    public float distance = 10;
    // the minimum distance in x-z plane to the target
    public float minDistance = 5f;
    // the height we want the camera to be above the target
    public float height = 5.0f;

    public float heightDamping = 2.0f;
    public float rotationDamping;

    [AddComponentMenu("Camera-Control/Obronia's Battle Camera Multiplayer")]

    //Setting targets
    public void setTarget1(Transform transform)
    {
        target1 = transform;
    }
    public void setTarget2(Transform transform)
    {
        target2 = transform;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the framing uses this frame's fighter positions.
    /// </summary>
    void LateUpdate ()
    {

        // Early out if we don't have a target
        if( !target1 || !target2)
            return;
        // The camera centres on the point halfway between the two fighters.
        Vector3 midPoint = (target1.position + target2.position)/2f;
        float dist = Vector3.Distance(target1.position, target2.position);
        // The camera backs off by the fighters' separation, but never less than minDistance. With
        // minDistance 5, fighters 3 apart give 5, and fighters 12 apart give 12.
        distance = dist > minDistance ? dist : minDistance;
        var wantedHeight = midPoint.y + height;

        
        // Calculate the current rotation angles
        var currentRotationAngle = transform.eulerAngles.y;
        // Height is eased with Lerp. At heightDamping 2 and 60 fps, each frame closes about 3% of
        // the gap.
        var currentHeight = transform.position.y;

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

        // Damp the height
        currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = midPoint;
        // The offset uses only the current yaw, so camera pitch never shortens the horizontal
        // distance.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt (midPoint);
    }
}
