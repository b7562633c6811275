/*
 * Limits how fast the attached Rigidbody2D falls each physics step, leaving upward and sideways
 * motion alone.
 */
using UnityEngine;

public class FallClamp : MonoBehaviour
{
    [SerializeField] private float maxSpeed = 10.0f;

    private Rigidbody2D rb;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        if (rb.velocity.y < -maxSpeed)
        {
            // Velocity is a struct copy, so change y and then reassign it.
            var v = rb.velocity;
            v.y = -maxSpeed;
            rb.velocity = v;
        }
    }
}
