using UnityEngine;

/// <summary>
/// Sits on a boundary checker of the computer fighter; MovementArea sets isOutside.
/// </summary>
public class BoundaryCheck : MonoBehaviour {

    public bool isOutside;
}
