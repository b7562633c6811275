using UnityEngine;

public class Item : MonoBehaviour

{   /// <Specify type of a disabled object>
    [SerializeField] private Manager.DisableType type;
    public enum SpecialItemType
    {
        None,Book,Staff,Boss,Shrine

    }
    /// <Specify type of a level changing item>
    [SerializeField] private SpecialItemType specialItemType;

    public SpecialItemType GetSpecialItemType()
    {
        return specialItemType;
    }

    /// <Returns type of a disabled object>
    public Manager.DisableType GetDisableType()
    {
        return type;
    }

}
