/*
 * Tracks whether boundary-checker colliders are inside this trigger area by setting their
 * BoundaryCheck.isOutside flag on exit and on entry.
 */
using UnityEngine;

public class MovementArea : MonoBehaviour {

    void OnTriggerExit(Collider other)
    {
        if(other.tag=="boundary_checker")
        {
            other.GetComponent<BoundaryCheck>().isOutside = true;
            // Only the checker named boundary_checker_master tells the Enemy on its parent that it
            // left. Re-entering sends no matching call.
            if (other.name == "boundary_checker_master")
            {
                other.transform.parent.GetComponent<Enemy>().wentOutside();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag=="boundary_checker")
        {
            other.GetComponent<BoundaryCheck>().isOutside = false;
        }
    }
}
