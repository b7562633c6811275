/*
 * Keeps the camera rig on a followed target with a smoothed look-ahead along the player's move
 * direction, and triggers a shake animation on a timer until told the boss has died.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Awake and Update also run in the editor, so the rig tracks the target while the scene is edited.
/// </summary>
[ExecuteInEditMode]
public class CameraFollower : MonoBehaviour
{
    [SerializeField]
    float lookAhead;
    [SerializeField]
    float lookAheadSpeed;
    [SerializeField]
    Vector2 cameraOffset;
    [SerializeField]
    Transform camera;
    [SerializeField]
    Transform followed;
    [SerializeField]
    float shakePeriod;
    [SerializeField]
    bool bossIsDeath;
    [SerializeField]
    bool verticalMove;
    [SerializeField]
    Transform groundPoint;

    float offset;

    private void Awake()
    {
        transform.position = followed.position;
        StartCoroutine("Shake");
    }

    public void SetBossIsDeath()
    {
        bossIsDeath = true;
    }

    IEnumerator Shake()
    {
        // The flag is checked only before each wait, so a shake can still fire once after
        // SetBossIsDeath.
        while (!bossIsDeath)
        {
            yield return new WaitForSeconds(shakePeriod);
            camera.GetComponent<Animator>().SetTrigger("Shake");
        }
    }
    void Update()
    {
        float targetOffset;
        // SmoothStep clamps its step to 0..1 and eases it: offset 0, lookAhead 3, moving right,
        // step 0.1 gives 0.028 of the way, an offset of 0.084.
        if(followed.GetComponent<PlayerMovement>() != null) { targetOffset = Mathf.SmoothStep(offset, followed.GetComponent<PlayerMovement>().GetMoveDirection().x * lookAhead, lookAheadSpeed * Time.deltaTime); }
        else { targetOffset = 0; }
        offset = targetOffset;
        // The z sits 10 units in front of the target; with verticalMove off the rig keeps its own
        // height.
        if (verticalMove) { transform.position = new Vector3(cameraOffset.x + followed.position.x + targetOffset, cameraOffset.y + followed.position.y, followed.position.z - 10f); }
        else { transform.position = new Vector3(cameraOffset.x + followed.position.x + targetOffset, transform.position.y, followed.position.z - 10); }

        if (groundPoint != null)
        {
            // The ground point is a lower limit on the camera's height.
            if (transform.position.y < groundPoint.position.y) { transform.position = new Vector3(transform.position.x, groundPoint.position.y, transform.position.z); }
        }

    }
}
