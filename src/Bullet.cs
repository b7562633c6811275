/*
 * Moves a projectile in a straight line at a set speed, freezes it while its time is disabled, and
 * removes it when it hits anything not tagged Flower.
 */
using UnityEngine;

public class Bullet : MonoBehaviour,TimeAffected
{
    float bulletSpeed;
    bool disabledTime;
    //kierunek lotu pocisku
    Vector2 direction;
    public void setDisabledTime(bool state)
    {
        disabledTime = state;
    }
    public void SetSpeed(float speed)
    {
        bulletSpeed = speed;
    }
    public void SetDirection(Vector2 direction)
    {
        //Modulo kierunku -> od wektora zostawiamy tylko wartosc kierunku
        this.direction = Vector3.Normalize(direction);
    }    
    private void FixedUpdate()
    {
        // Set through the TimeAffected interface, which DisableObject uses to pause and resume
        // this bullet.
        if (!disabledTime)
        {
            //Lot pocisku
            Vector2 temp = transform.position;
            // Inside FixedUpdate, Unity reports the fixed step as deltaTime.
            temp.y += direction.y * Time.deltaTime * bulletSpeed;
            temp.x += direction.x * Time.deltaTime * bulletSpeed;
            transform.position = temp;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.transform.tag != "Flower")
        {
            Destroy(this.gameObject);
        }
    }
}
