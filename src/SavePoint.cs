/*
 * Hides this object's sprite as soon as the component wakes.
 */
using UnityEngine;

public class SavePoint : MonoBehaviour
{
    void Awake()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
