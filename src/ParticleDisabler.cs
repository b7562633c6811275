/*
 * Destroys its game object once two seconds of scaled fixed-step time have been counted down.
 */
using UnityEngine;

public class ParticleDisabler : MonoBehaviour
{
  
    private float liveTime;

    private void Awake()
    {
        liveTime = 2f;
    }

    private void FixedUpdate()
    {
        liveTime -= Time.fixedDeltaTime;
        if (liveTime <= 0)
        {
            Destroy(gameObject);
        }
    }

}
