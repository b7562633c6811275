/*
 * Keeps this object within maxDistance of the player along x.
 */
using UnityEngine;

public class BossDistanceSnapping : MonoBehaviour
{
    [SerializeField]
    Transform player;
    [SerializeField]
    float maxDistance;
    void Start()
    {
        
    }

    void Update()
    {
        Vector3 temp = transform.position;
        // A gap on either side triggers the snap, but the object always lands on the player's
        // left: player at 10 with maxDistance 3 puts it at 7.
        if (Mathf.Abs(player.position.x - temp.x) > maxDistance)
        {
            temp.x = player.position.x - maxDistance;
            transform.position = temp;
        }
    }
}
