/*
 * Makes an object bob by stepping it up or down a fixed distance every physics step and reversing
 * direction every interval seconds.
 */
using UnityEngine;

public class BossParticle : MonoBehaviour
{
    [SerializeField]
    float interval;
    [SerializeField]
    float distance;

    bool up = false;
    /// <summary>
    /// Starts at zero, so the first step moves down once and then flips, after which each direction
    /// lasts interval seconds.
    /// </summary>
    float actualTime;
    void FixedUpdate()
    {
        if (up)
        {
            // Distance is added per step, not per second.
            transform.position = new Vector3(transform.position.x, transform.position.y + distance);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - distance);
        }
        actualTime -= Time.fixedDeltaTime;
        if (actualTime <= 0)
        {
            up = !up;
            actualTime = interval;
        }
    }
}
