/*
 * Repeatedly spawns bullets from a fire spot on a cycle chosen by fireSpeed. Firing and the
 * animator both stop while time is disabled through setDisabledTime. Awake sets the cycle timing
 * and the animator speed, then starts the endless firing coroutine.
 */
using System.Collections;
using UnityEngine;

public class Flower : MonoBehaviour, TimeAffected
{
    [SerializeField] private Transform FireSpot;
    [SerializeField] private GameObject bullet;
    [Range(1,4)]
    [SerializeField] private int fireSpeed = 1;
    [SerializeField] private float bulletSpeed = 1;
    private float startFire;
    private float endFire;
    private bool disabledTime;

    private void Awake()
    {
        // Maps the 1..4 setting to the two waits of one firing cycle. For example, 2 gives 0.25 +
        // 0.75 = 1 second per bullet. A value outside these cases leaves both waits at 0.
        switch (fireSpeed)

        {
            case 1:
                startFire = 0.5f;
                endFire = 1.5f;
                break;
            case 2:
                startFire = 0.25f;
                endFire = 0.75f;
                break;
            case 3:
                startFire = 0.125f;
                endFire = 0.325f;
                // Cases 3 and 4 replace fireSpeed with 4 and 6, so the animator speed set below
                // differs from the inspector setting.
                fireSpeed = 4;
                break;
            case 4:
                startFire = 0.0625f;
                endFire = 0.1625f;
                fireSpeed = 6;
                break;
        }
        GetComponent<Animator>().SetFloat("AnimationSpeed",fireSpeed);
        StartCoroutine("Fire");
    }

    IEnumerator Fire()
    {
        Debug.Log("Start");
        while (true)
        {
            Debug.Log("OneCicle");
            // WaitForSeconds counts scaled time, so a lowered Time.timeScale stretches the cycle.
            yield return new WaitForSeconds(startFire);
            if (!disabledTime)
            {
                FireBullet();
            }
            yield return new WaitForSeconds(endFire);
            if (disabledTime)
            {
                // While time is disabled, the animator is put into playback so its animation
                // holds, and the loop checks once per frame until setDisabledTime(false) is
                // called.
                GetComponent<Animator>().StartPlayback();
                while (disabledTime)
                {
                    
                    yield return null;
                }
                GetComponent<Animator>().StopPlayback();
            }
        }

    }

    public void setDisabledTime(bool state)
    {
        disabledTime = state;
    }

    void FireBullet()
    {
        Debug.Log("Fire bullet");
        // The bullet is parented to FireSpot. It is aimed from the flower's centre out through
        // FireSpot.
        GameObject bulletRef = Instantiate(bullet, FireSpot.position, FireSpot.rotation, FireSpot);
        bulletRef.GetComponent<Bullet>().SetSpeed(bulletSpeed);
        bulletRef.GetComponent<Bullet>().SetDirection(FireSpot.position-transform.position);
    }
    
}
