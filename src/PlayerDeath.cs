using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Sends the player back to the last save point after death, with input off while the death
/// animation plays.
/// </summary>
public class PlayerDeath : MonoBehaviour
{
    [SerializeField]
    private Boss boss;
    [SerializeField]
    private Inventory inventory;
    //Each Time the Player Hit the Save Point, This Variable Value Will be Changed.
    private Vector2 lastSavedPosition;
    //Get the Player Animator
    private Animator animator;
    //This Variable is Checking When Player Dying and Revive.
    private bool dying = false;
    //Disable the Player by Closing Player Input.
    PlayerInput input;
    //Save Save Point Sprite
    Transform lastSavePointObject;
    void Awake()
    {
        // Until a save point is touched, the player respawns where the scene started them.
        lastSavedPosition = transform.position;
        animator = GetComponent<Animator>();
        input = GetComponent<PlayerInput>();
    }
    void Die()
    {
        // The dying flag ignores further hits during the 0.7 s death delay.
        if(!dying)
        {
            inventory.SetCurrentItem(Manager.DisableType.None);
            animator.SetTrigger("Dying");
            FindObjectOfType<AudioManager>().Play("PlayerDeath");
            dying = true;
            // Input is re-enabled at the end of Dying.
            input.actions.Disable();
            // It is started by name, so this string must match the coroutine method's name.
            StartCoroutine("Dying");
        }
    }
    IEnumerator Dying()
    {
        //Wait the Player Death Animation Playing.
        yield return new WaitForSeconds(0.7f);
        input.actions.Enable();
        animator.SetTrigger("Revive");
        if (boss != null)
        {
            boss.ResetPosition(lastSavedPosition);
        }
        transform.position = lastSavedPosition;
        dying = false;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //When Player Hit Save Point, Save the Current Position.
        if (collision.transform.tag == "SavePoint")
        {
            // The respawn point is the save point's own position, not where the player touched it.
            lastSavedPosition = collision.transform.position;
            if (lastSavePointObject != null)
            {
                FindObjectOfType<AudioManager>().Play("Checkpoint");
                //Stop the Last Save Point Sprite Glowing.
                lastSavePointObject.GetComponent<SpriteRenderer>().material.SetFloat("Intensity", 0);
                // The previous save point's collider is re-enabled so it can trigger again. The
                // new one is disabled so it cannot re-save until another is reached.
                lastSavePointObject.GetComponent<BoxCollider2D>().enabled = true;
                //Set the Last Save Point Sprite to New Sprite
                lastSavePointObject = collision.transform;
                //Make the Save Point Sprite Glow When Save.
                lastSavePointObject.GetComponent<SpriteRenderer>().material.SetFloat("Intensity", 1);
                lastSavePointObject.GetComponent<BoxCollider2D>().enabled = false;
            }
            else
            {
                FindObjectOfType<AudioManager>().Play("Checkpoint");
                lastSavePointObject = collision.transform;
                //Make the Save Point Sprite Glow When Save.
                lastSavePointObject.GetComponent<SpriteRenderer>().material.SetFloat("Intensity", 1);
                lastSavePointObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        if (collision.transform.tag == "DestructionArea")
        {
            Die();
        }
        // Danger kills through both triggers and solid collisions.
        if (collision.transform.tag == "Danger")
        {
            Die();
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Danger")
        {
            Die();
        }
    }
}
