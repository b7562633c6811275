/*
 * Tracks which disable types the player owns, as bools indexed by the DisableType value, along
 * with the currently selected type. Selecting an owned type passes it to Manager.Instance.Disable.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    [SerializeField] private bool haveAllItems;
    private List<bool> Items;
    private int itemsCount = 5;
    private Manager.DisableType currentItem;
    public int ItemsCount {
        get {
            return itemsCount;
        } }

    void Start()
    {
        currentItem = Manager.DisableType.None;
        Items = new List<bool>(itemsCount + 1);
        // Adds itemsCount - 1 = 4 flags for Platform1..Boss (indices 0..3), then an always-true
        // flag at index 4 so None can always be selected.
        for (int i = 0; i < itemsCount - 1; i++)
        {
            Items.Add(haveAllItems);
        }
        Items.Add(true);
    }

    void Update()
    {
        
    }

    public void PickUpItem(Manager.DisableType item) {
        Items[(int)item] = true;
    }

    public Manager.DisableType GetCurrentItem() {
        return currentItem;
    }

    public bool itemsIsSelected(Manager.DisableType item)
    {
        if (currentItem==item)
        {
            return true;
        }
        return false;
    }
    public void SetCurrentItem(Manager.DisableType item)
    {
        // An unowned type is ignored and the current selection stays as it was.
        if (Items[(int)item])
        {
            currentItem = item;
            Manager.Instance.Disable(item);
        }
    }

    public bool HasItem(Manager.DisableType item) {
        return Items[(int)item];
    }
}
