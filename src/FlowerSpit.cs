/*
 * A coroutine started in Start plays the attached AudioSource repeatedly, pausing fireInterval
 * seconds between checks, and never restarts a clip that is still playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlowerSpit : MonoBehaviour
{
    [SerializeField]
    private float fireInterval;

    AudioSource ac;

    // Start is called before the first frame update
    void Start()
    {
        ac = GetComponent<AudioSource>();
        StartCoroutine(FireInterval());
    }

    void FixedUpdate()
    {
        
    }

    IEnumerator FireInterval()
    {
        while (true)
        {
            // Skipping while playing lets a clip longer than the interval finish.
            if (!ac.isPlaying)
            {
                ac.Play();
            }
            yield return new WaitForSeconds(fireInterval);
        }
    }
}
