/*
 * Moves the boss along x every physics step, lets other code put it a set distance behind a point,
 * and on death ends the camera shake and hides its particles.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    [SerializeField]
    float speed;
    [SerializeField]
    Transform camera;
    [SerializeField]
    float distance;
    [SerializeField]
    GameObject particles;

    private void FixedUpdate()
    {
        Vector2 pos = transform.position;
        // Speed is per second, so with speed 4 and a 0.02 s step x grows by 0.08.
        pos.x += speed*Time.fixedDeltaTime;

        transform.position = pos;
    }

    public void ResetPosition(Vector2 position)
    {
        transform.position = new Vector2(position.x - distance, transform.position.y);
    }
    public void Die()
    {
        // The camera object must carry a CameraFollower; setting its flag ends the shake loop.
        camera.GetComponent<CameraFollower>().SetBossIsDeath();
        particles.SetActive(false);
    }
}
