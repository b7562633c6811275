/*
 * Replaces the platform with a particle burst at its position and then removes it; it acts only
 * when another script calls DestroyPlatform.
 */
using UnityEngine;

public class FinalPlatform : MonoBehaviour
{
    [SerializeField]
    ParticleSystem particle;
    public void DestroyPlatform()
    {
        Instantiate(particle, transform.position, new Quaternion(0, 0, -1, 1));
        Destroy(gameObject);
    }
}
