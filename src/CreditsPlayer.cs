/*
 * Scrolls the credits object downward at a set speed, with a faster mode that the input callback
 * switches on and off.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CreditsPlayer : MonoBehaviour
{
    [SerializeField]
    float speed;
    bool speedUp;
    private void FixedUpdate()
    {
        float temp;
        if (speedUp)
        {
            Debug.Log("presed");
             // The faster mode adds 7 units per second to the base speed.
             temp = (speed+7f) * Time.fixedDeltaTime;
        }
        else
        {
            temp = speed * Time.fixedDeltaTime;
        }
        transform.position = new Vector3(transform.position.x, transform.position.y - temp);
    }

    public void SpeedUp(InputAction.CallbackContext context)
    {
        // Each callback call flips the mode whatever the input phase, so one press that reports
        // several phases can flip it more than once.
        speedUp = !speedUp;
    }
}
