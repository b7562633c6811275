/*
 * Shows the held item in a UI Image. The image is hidden at start and hidden again for None, and
 * any other type shows one of two sprites from a list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Staff : MonoBehaviour
{
    [SerializeField]
    private Image item;
    [SerializeField]
    private List<Sprite> itemSprites;
    private Manager.DisableType lastItem;

    private void Awake()
    {
        lastItem = Manager.DisableType.None;
        item.enabled = false;
    }

    // Change the current Disable Type Image
    public void ChangeItem(Manager.DisableType type)
    {
        item.enabled = true;

        if (type == Manager.DisableType.None)
        {
            // None Type Used To Clear the Item Currently Held.
            lastItem = Manager.DisableType.None;
            item.enabled = false;
        }
        else if(type == Manager.DisableType.Platform1)
        {
            lastItem = Manager.DisableType.Platform1;
            item.sprite = itemSprites[0];
        }
        else
        {
            // Any type other than None and Platform1 lands here and shows the second sprite, so
            // itemSprites needs at least two entries.
            lastItem = Manager.DisableType.Platform2;
            item.sprite = itemSprites[1];
        }
    }
}
