using System;
using UnityEngine;
using UnityEngine.Events;

public class Manager : MonoBehaviour
{
    public enum DisableType { Platform1,Platform2,Time,Boss,None}

    /// <Staff of the player>
    [SerializeField] private Staff staff;

    /// <singleton of the manager class>
    private static Manager instance;
    /// <Event that holds every listener of a disable event>
    private UnityEvent disableTime;
    /// <Event that holds every listener of a first platform disable event>
    private UnityEvent disablePlatform1;
    /// <Event that holds every listener of a second platform disable event>
    private UnityEvent disablePlatform2;
    /// <Event that holds every listener of a boss disable event>
    private UnityEvent disableBoss;
    ///<Currently disabled object>
    private DisableType disabled;
    /// <is true if the boss was already killed>
    private bool deadBoss;

    /// <returns>returns the instance of the manager class</returns>
    public static Manager Instance { get { return instance; } }

    /// <param name="disable">Instance of DisableObject.cs that should become an event listener</param>
    /// <param name="type">Event that the DisableObject class listenes to</param>
    /// <Everytime that type event occurs the ChangeState method from DisableObject.cs will be activated>
    public void addDisabledObject(DisableObject disable, DisableType type)
    {
        switch (type)
        {
            case DisableType.Platform1:
                disablePlatform1.AddListener(disable.ChangeState);
                break;
            case DisableType.Platform2:
                disablePlatform2.AddListener(disable.ChangeState);
                break;
            case DisableType.Time:
                disableTime.AddListener(disable.ChangeTime);
                break;
            case DisableType.Boss:
                disableBoss.AddListener(disable.ChangeState);
                break;
        }

    }

    private void Awake()
    {
        
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
        }
        else { instance = this; }
        disableTime = new UnityEvent();
        disablePlatform1 = new UnityEvent();
        disablePlatform2 = new UnityEvent();
        disableBoss = new UnityEvent();
        disabled = DisableType.None;
    }

    /// <param name="type">Type that should be disabled</param>
    /// <Disables the currently disabled object and invokes it's event causing to change the state of disable objects for type type>
    public void Disable(DisableType type)
    {

        if (type == disabled)
        {

            return;
        }

        staff.ChangeItem(type);
        Enable();

        switch (type)
        {
            case DisableType.Platform1:
                disablePlatform1.Invoke();

                break;
            case DisableType.Platform2:
                disablePlatform2.Invoke();

                break;
            case DisableType.Time:
                disableTime.Invoke();
                break;
            case DisableType.Boss:
                if (!deadBoss)
                {
                    disableBoss.Invoke();
                }
                deadBoss = true;
                break;
            default:
                break;
        }

        disabled = type;

    }

    /// <Disables the currently disabled object and invokes it's event causing to change the state of disable objects of disabled type>
    private void Enable()
    {

        switch (disabled)
        {
                case DisableType.Platform1:
                    disablePlatform1.Invoke();

                    break;
                case DisableType.Platform2:
                    disablePlatform2.Invoke();

                    break;
                case DisableType.Time:
                    disableTime.Invoke();
                    break;
            default:
                break;
        }


    }

}
