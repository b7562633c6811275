/*
 * Each frame, moves this object by a per-axis fraction of how far the followed object moved. For
 * example, an offset of (0.5, 0) follows half the horizontal motion only.
 */
using UnityEngine;

public class Parallax : MonoBehaviour
{
    [SerializeField] private Vector2 parallaxOffset;
    [SerializeField] private Transform mainObject;
    private Vector3 lastPosition;

    private void Start()
    {
        lastPosition = mainObject.position;
    }

    void LateUpdate()
    {
        Vector3 movementDiference = mainObject.position - lastPosition;
        transform.position += new Vector3(movementDiference.x * parallaxOffset.x, movementDiference.y * parallaxOffset.y);
        lastPosition = mainObject.position;
    }

}
