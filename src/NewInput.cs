/*
 * Input callbacks that toggle the two platform items. Pressing an item while it is selected
 * deselects it by choosing None. Otherwise the press selects that item through the inventory.
 */
using UnityEngine;
using UnityEngine.InputSystem;
public class NewInput : MonoBehaviour
{

    [SerializeField] private Inventory inventory;

    public void useItem1(InputAction.CallbackContext context)
    {
        // Only the performed phase acts, so one press toggles once.
        if (context.performed)
        {
            if (inventory.itemsIsSelected(Manager.DisableType.Platform1))
            {
                Debug.Log("Same Item!");
                inventory.SetCurrentItem(Manager.DisableType.None);
                return;    
            }
            Debug.Log("Destroying Platform1");
                inventory.SetCurrentItem(Manager.DisableType.Platform1);
        }
    }
    public void useItem2(InputAction.CallbackContext context)
    {
        if (context.performed)
        {
            if (inventory.itemsIsSelected(Manager.DisableType.Platform2))
            {
                inventory.SetCurrentItem(Manager.DisableType.None);
                return;
            }
                inventory.SetCurrentItem(Manager.DisableType.Platform2);
        }
    }
}
