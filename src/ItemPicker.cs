using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;

public class ItemPicker : MonoBehaviour
{

    /// <Player's inventory>
    [SerializeField] private Inventory inventory;
    /// <Level loader>
    [SerializeField] private LevelLoader levelLoader;
    /// <Glass platform that is destroyed at the end of the game>
    [SerializeField] private FinalPlatform platform;
    /// <Item that is currently picable>
    private Item pickableItem;

    private void Update()
    {
        ///Adjusts its position following player's position
        transform.position = inventory.transform.position;
    }


    /// <param name="context">Context that is passed by the new input System</param>
    /// <Picks an item if one is picable. If it is a level changer(including the end) it also handles that.>
    public void PickItem(InputAction.CallbackContext context)
    {
        Debug.Log("Try To pick up item");
        if (context.performed && pickableItem != null)
        {
            Debug.Log("Pick Item");
            switch (pickableItem.GetSpecialItemType())
            {

                case Item.SpecialItemType.Book:
                    levelLoader.LoadeNewScene(2);
                    break;
                case Item.SpecialItemType.Staff:
                    levelLoader.LoadeNewScene(1);
                    break;
                case Item.SpecialItemType.Boss:
                    StartCoroutine("LoadeCredits");
                    break;
                case Item.SpecialItemType.Shrine:
                    Application.Quit();
                    break;
                default:
                    break;
            }
            if (pickableItem.GetDisableType() != Manager.DisableType.None)
            {
                inventory.PickUpItem(pickableItem.GetDisableType());
            }

            Destroy(pickableItem.gameObject);
            
        }
    }

    private IEnumerator LoadeCredits()
    {
        Manager.Instance.Disable(Manager.DisableType.Boss);
        yield return new WaitForSeconds(3f);
        platform.DestroyPlatform();
        yield return new WaitForSeconds(1f);
        levelLoader.LoadeNewScene(3);
    }

    /// <Sets an item in player's range to pickable>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Blízko itemu");
        if (collision.transform.tag == "Item")
        {
            pickableItem = collision.GetComponent<Item>();
        }

    }
    /// <Sets an item in player's range to null when player leaves it>
    private void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.transform.tag == "Item")
        {
            pickableItem = null;
        }

    }

}
