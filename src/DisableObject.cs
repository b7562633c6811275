/*
 * Lets the Manager toggle an object between solid and faded-out, and pause or resume a
 * time-affected component on it. In Start the object finds its TimeAffected component and
 * registers with Manager.Instance once for each listed type. The Manager then calls ChangeState to
 * swap the look and collider, or ChangeTime to pass a stop flag on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class DisableObject : MonoBehaviour
{
    bool disabled;
    bool stopped;

    [SerializeField]
    ColliderType colliderType;

    [SerializeField]
    RendererType rendererType;

    [SerializeField]
    List<Manager.DisableType> types;

    TimeAffected timeAffectedObject;
    void Start()
    {
        //znajdujemy komponent jeżeli jest TimeAffected
        foreach (Component component in GetComponents(typeof(Component)))
        {
            // If several components implement TimeAffected, the last one found is kept.
            if (component is TimeAffected)
            {
                timeAffectedObject = component as TimeAffected;
            }
        }
        //Dodajemy się do managera
        foreach (Manager.DisableType type in types)
        {
            // A type listed twice is registered twice.
            Manager.Instance.addDisabledObject(this, type);          
        }
    }

    public void ChangeState()
    {
        //Zmiana przezroczystości
        Color color = rendererType == RendererType.Sprite ? GetComponent<SpriteRenderer>().color : GetComponent<Tilemap>().color;
        // The flag still holds the old state: going to disabled gives alpha 0.3, coming back gives
        // 1.
        if (!disabled) { color.a = 0.3f; }else { color.a = 1f; }

        if (rendererType == RendererType.Sprite) { GetComponent<SpriteRenderer>().color = color; }else { GetComponent<Tilemap>().color = color; }

        switch (colliderType)
        {
            case ColliderType.Box:
                // Taking the old flag gives the collider the new state: off while disabled, on
                // when restored.
                GetComponent<BoxCollider2D>().enabled = disabled;
                break;
            case ColliderType.Circle:
                GetComponent<CircleCollider2D>().enabled = disabled;
                break;
            case ColliderType.Compose:
                GetComponent<TilemapCollider2D>().enabled = disabled;
                break;
        }
        if (types.Contains(Manager.DisableType.Boss))
        {
            // A Boss type calls Die on every toggle, not only the first; it needs a Boss component
            // on the object.
            GetComponent<Boss>().Die();
        }
        disabled = !disabled;
    }

    public void ChangeTime()
    {
        stopped = !stopped;
        // Needs the TimeAffected component found in Start; calls alternate between stop and
        // resume.
        timeAffectedObject.setDisabledTime(stopped);
    }

    enum RendererType
    {
        TileMap,Sprite
    }
    enum ColliderType
    {
        Box,Circle,Compose
    }
}
