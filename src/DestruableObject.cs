/*
 * Turns an object into a burst of particles showing its sprite when a DestructionArea trigger
 * enters or leaves it.
 */
using UnityEngine;

public class DestruableObject : MonoBehaviour
{
    [SerializeField]
    GameObject particle;
    [SerializeField]
    Sprite sprite;
    private void Awake()
    {
        // This writes the sprite into the particle prefab itself, so spawned copies start with it
        // as well.
        particle.GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, sprite);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Type " + collision.transform.tag);
        // Only the tag decides; every trigger event is logged first, even those that are ignored.
        if (collision.transform.tag == "DestructionArea")
        {
            // Each spawned system gets the sprite again and a fixed rotation before this object is
            // destroyed.
            Instantiate(particle, transform.position, new Quaternion(0, 0, -1, 1)).GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, sprite);
            Destroy(gameObject);
        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        Debug.Log("Type " + collision.transform.tag);
        // Leaving the area has the same effect, so an object already inside when the area appears
        // is destroyed on exit.
        if (collision.transform.tag == "DestructionArea")
        {
            Instantiate(particle, transform.position, new Quaternion(0, 0, -1, 1)).GetComponent<ParticleSystem>().textureSheetAnimation.SetSprite(0, sprite);
            Destroy(gameObject);
        }

    }
  
}
