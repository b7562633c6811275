/*
 * Moves a platform back and forth between two points in FixedUpdate, at a speed shaped by a curve
 * of the remaining distance. Movement stops while time is disabled, and the platform carries the
 * player by parenting it on contact.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour,TimeAffected
{
    [SerializeField] private float speed = 2;
    [SerializeField] private AnimationCurve platformArrival;
    [SerializeField] private Transform startPoint;
    [SerializeField] private Transform endPoint;
    private float lenght;
    private bool moveToStart;
    private bool disabledTime;


    private void Awake()
    {

       // The full path length, used to turn the remaining distance into a fraction for the curve.
       lenght = Vector2.Distance(startPoint.position, endPoint.position);
    }


    public void setDisabledTime(bool state)
    {
        disabledTime = state;
    }

    private void FixedUpdate()
    {
        if (!disabledTime)
        {

            Vector2 target;
            if (moveToStart)
            {
                target = startPoint.position;
            }
            else
            {
                target = endPoint.position;
            }
            float distance = Vector2.Distance(target, transform.position);
            // Within 0.1 units of the target the direction flips and this step does not move, so
            // the platform never has to land exactly on a point.
            if (distance < 0.1f)
            {
                moveToStart = !moveToStart;
                return;
            }
            // The step is speed times fixed delta times the curve value. For example, 2 × 0.02 ×
            // 0.5 = 0.02 units.
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.fixedDeltaTime * platformArrival.Evaluate(distance / lenght));
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            // As a child, the player moves along with the platform. Collision exit clears the
            // parent.
            collision.transform.SetParent(transform);
        }

    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            collision.transform.SetParent(null);
        }
    }
}
