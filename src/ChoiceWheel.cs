using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
public class ChoiceWheel : MonoBehaviour
{
    /// <player's inventory>
    [SerializeField] private Inventory inventory;
    /// <Gameobject that represents an item in one quadrant of a choice wheel>
    [SerializeField] private GameObject topLeft;
    /// <Gameobject that represents an item in one quadrant of a choice wheel>
    [SerializeField] private GameObject topRight;
    /// <Gameobject that represents an item in one quadrant of a choice wheel>
    [SerializeField] private GameObject downLeft;
    /// <Gameobject that represents an item in one quadrant of a choice wheel>
    [SerializeField] private GameObject downRight;
    /// <specifies the speed of slowing down how fast a time is going>
    [SerializeField] private float timeScale = 0.3f;
    /// <specifies the speed of the slowing down>
    [SerializeField] private float tweenDuration = 0.3f;
    /// <specifies the minimum distance to pick an item>
    [SerializeField] private float distanceToPick = 20;
    /// <specifies the maximum length of the choice wheel line to be stretched>
    [SerializeField] private float maxLineLength = 50;
    /// <specifies the size of a pickable item>
    [SerializeField] private float itemScale = 1.4f;
    /// <specifies the position of the choice wheel>
    private Vector3 menuScreenPosition;
    /// <specifies the position of the mouse>
    private Vector3 mouseScreenPosition;
    /// <specifies the position of the limited length of a mouse if the mouse is outside of the maximum length of a choice wheel>
    private Vector3 mouseWorldLimitedPosition;
    /// <input system class>
    private PlayerControls playerControls;
    /// <actions for input system>
    private InputAction click;
    /// <actions for input system>
    private InputAction look;
    /// <lean tween id of managing time by the time wheel>
    private int timeTweenID;
    /// <is true if the time wheel is in to menu position>
    private bool inMenu;
    /// <line that represents an angle from beggining of the menu to the mouse position>
    private LineRenderer lineRenderer;
    /// <position of the first mouse when the menu position is selected>
    private Vector3 firstMousePos;
    /// <is true if the mouse change should be cathed>
    private bool mouseChange;
    /// <gameobject of the currently pickable item/quadrant>
    private GameObject pickedItemGameObject;

    public bool InMenu { get {
            return inMenu;
        } }

    private void Awake()
    {
        playerControls = new PlayerControls();
    }

    private void OnEnable()
    {
        ///new input system initialization
        look = playerControls.Player.Look;
        look.Enable();
        click = playerControls.Player.Fire;
        click.Enable();
        click.performed += Fire;
        click.canceled += Unfire;

    }

    private void OnDisable()
    {
        click.performed -= Fire;
        click.canceled -= Unfire;
        click.Disable();
        look.Disable();
    }

    private void Start()
    {
        ///disables the mouse cursor
        Cursor.visible = false;
        foreach (Transform child in transform)
        {

            child.gameObject.GetComponent<Image>().enabled=false;
        }
        ///creating a line for choice wheel
        lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.positionCount = 2;
        lineRenderer.enabled = false;
        lineRenderer.widthMultiplier = 0.05f;
        CreateLine();
        menuScreenPosition = GetComponent<RectTransform>().transform.position;

    }

    private void Update()
    {

        if (inMenu)
        {
            PickItem();
            CreateLine();
            HighlightItem();
        }
        
    }
    /// <param name="pointDir">Normalized direction of the mouse position from the center of the choice wheel menu</param>
    /// <param name="length">distance of the mouse position from the center of the choice wheel in pixel space</param>
    ///<calculated the current mouse position if it is outsize of the maximum length of the line based on its direction>
    private void LimitLineLength(Vector2 pointDir, float length )
    {
        /// <Vector2 with position of the menu in pixel space>
        Vector2 menuPosition = menuScreenPosition;
        /// <direction multiplied by the length of how far should be the position of the mouse near the edge of maximum length of the line>
        Vector2 edge = menuPosition + pointDir * length;
        if (length > maxLineLength)
        {
            edge = menuPosition + pointDir * (maxLineLength-2);
            Mouse.current.WarpCursorPosition(edge);
        }
        /// <vector3 with edge position in pixel space>
        var point = (Vector3)edge;
        point.z = 0;
        /// <World space position of the edge according to the center of the choice wheel>
        mouseWorldLimitedPosition = Camera.main.ScreenToWorldPoint(point);
        mouseWorldLimitedPosition.z = 0;
    }
    /// <caluclates which item is currently selected>
    private void PickItem()
    {
        Vector2 positionCenteredTopRight = new Vector2(1, 0);
        Vector2 direction = mouseScreenPosition - menuScreenPosition;
        /// <distance of a mouse position to the menu>
        float length = direction.magnitude;
        Debug.Log(length);
        LimitLineLength(direction.normalized,length);
        bool inRange = length > distanceToPick;
        GameObject pickedItem=null;
        ///checks if a mouse is outside of the bounds of the picking distance of the menu
        if (inRange)
        {  
            direction = direction.normalized;
            /// <angle selected by a mouse around the menu>
            float angle = Vector2.Angle(positionCenteredTopRight, direction);
            if (direction.y<0)
            {
                angle = 360 - angle;
            }
            pickedItem = getItemFromAngle(angle);
        }
        ///Changes the scale of the selected object
        if (pickedItem != pickedItemGameObject)
        {
            if (pickedItemGameObject)
            {
            pickedItemGameObject.transform.localScale = new Vector3(1, 1, 1); 
            }
            if (pickedItem)
            {
            pickedItem.transform.localScale = new Vector3(itemScale, itemScale, itemScale);
            }
            pickedItemGameObject = pickedItem;
        }
    }
    /// <param name="angle">Angle around the menu</param>
    /// <Picks the currently selected item according to the angle around a menu>
    GameObject getItemFromAngle(float angle)
    {
        /// <currently selected item>
        GameObject result;
        if (angle >= 0 && angle < 90)
        {
            result = topRight;

        }
        else if (angle >= 90 && angle < 180)
        {
            result = topLeft;
        }
        else if (angle >= 180 && angle < 270)
        {
            result = downLeft;

        }
        else
        {
            result = downRight;
        }

        return result;
    }
    ///< Translates the menu position from pixel space to world position>
    private Vector3 GetMenuPosition()
    {
        /// <World space position>
        var position = Camera.main.ScreenToWorldPoint(menuScreenPosition);
        position.z = 0;
        return position;
    }
    ///< Translates the mouse position from pixel space to world position>
    private Vector3 GetMousePosition()
    {
        /// <pixel space position>
        var position = look.ReadValue<Vector2>();
        mouseScreenPosition = position;
        /// <pixel space position converted to world position>
        Vector3 result;
        if (mouseChange)
        {
            if (firstMousePos.x!=position.x||firstMousePos.y!=position.y)
            {
                result = Camera.main.ScreenToWorldPoint(position);

                mouseChange = false;
            }
            else
            {
                result = GetMenuPosition();
                mouseScreenPosition = menuScreenPosition;
            }
        }
        else
        {
            result = Camera.main.ScreenToWorldPoint(position);
        }
        result.z = 0;
        return result;
    }
    ///<invoked when clicked>
    ///<In menu is setted to true, choice wheel is stretched to have begining at the middle of the screen and slows down time>
    private void Fire(InputAction.CallbackContext context)
    {
        foreach (Transform child in transform)
        {

            child.GetComponent<Image>().enabled = true;
        }
        timeTweenID =LeanTween.value(gameObject,1, timeScale, tweenDuration).setEaseOutExpo().setOnUpdate((float val) =>
       {
           Time.timeScale = val;
       }).id;

        Mouse.current.WarpCursorPosition(menuScreenPosition);
        firstMousePos = look.ReadValue<Vector2>();
        inMenu = true;
        lineRenderer.enabled = true;
        mouseChange = true;
        
    }
    /// <invoked after finishing the click>
    /// <Removes the selection menu, shows back everything and finishes slowing down of the time
    ///has to calls method ChooseItem for pick for an item selected by the wheel>
    private void Unfire(InputAction.CallbackContext context)
    {
        foreach (Transform child in transform)
        {

            child.GetComponent<Image>().enabled = false;
        }
        LeanTween.pause(timeTweenID);
       
        Time.timeScale = 1;
        inMenu = false;
        lineRenderer.enabled = false;
        ChooseItem();
    }
    ///<Chooses a player's current item and applies it to the level. For example choosed item1 will invoke manager of item1 i.e. Platform1, that will switch to a different state>
    private void ChooseItem()
    {
        /// <currently choosed item>
        Manager.DisableType currentItem;
        if (pickedItemGameObject==topLeft){
            currentItem = Manager.DisableType.Platform1;
        }
        
        else if (pickedItemGameObject==topRight)
        {
            currentItem = Manager.DisableType.Platform2;
        }
        else if (pickedItemGameObject==downRight)
        {
            currentItem = Manager.DisableType.Time;
        }
        else if (pickedItemGameObject==downLeft)
        {
            currentItem = Manager.DisableType.Boss;
        }
        else
        {
            currentItem = Manager.DisableType.None;
        }
        inventory.SetCurrentItem(currentItem);
        ///resets a scale of the current item
        
        if (pickedItemGameObject)
        {
            pickedItemGameObject.transform.localScale = new Vector3(1, 1, 1);

        }
        pickedItemGameObject = null;
        
    }
    /// <Positions a top of a line to a menu position and bottom of a line to current mouse position>
    private void CreateLine()
    {
       
        Vector3 menuPos = GetMenuPosition();
        lineRenderer.SetPosition(0,menuPos);
        GetMousePosition();
        Vector3 endPos = mouseWorldLimitedPosition;
        lineRenderer.SetPosition(1,endPos); 
    }

    ///<Unused>
    private void HighlightItem()
    { 

    }

}
