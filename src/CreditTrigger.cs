/*
 * Any collider entering this trigger starts a load of scene index 0.
 */
using UnityEngine;

public class CreditTrigger : MonoBehaviour
{
    [SerializeField]
    LevelLoader loader;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        loader.LoadeNewScene(0);
    }
}
