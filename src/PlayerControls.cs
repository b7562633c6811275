using UnityEngine.InputSystem;

/// <summary>
/// The game's input actions. Unity generates this class from the project's input actions; here it
/// is written out in its plainest form, each action bound to one control path.
/// </summary>
public class PlayerControls
{
    public InputActionAsset asset;
    public PlayerActions Player = new PlayerActions();

    public PlayerControls()
    {
        asset = new InputActionAsset(Player.Look, Player.Fire, Player.Move, Player.Jump, Player.Dash, Player.PickItem, Player.Item1, Player.Item2, Player.Pause, Player.SpeedUp);
    }

    public class PlayerActions
    {
        public InputAction Look = new InputAction("Look", "<Mouse>/position");
        public InputAction Fire = new InputAction("Fire", "<Mouse>/leftButton");
        public InputAction Move = new InputAction("Move", "<Gamepad>/leftStick");
        public InputAction Jump = new InputAction("Jump", "<Keyboard>/space");
        public InputAction Dash = new InputAction("Dash", "<Keyboard>/leftShift");
        public InputAction PickItem = new InputAction("PickItem", "<Keyboard>/e");
        public InputAction Item1 = new InputAction("Item1", "<Keyboard>/1");
        public InputAction Item2 = new InputAction("Item2", "<Keyboard>/2");
        public InputAction Pause = new InputAction("Pause", "<Keyboard>/escape");
        public InputAction SpeedUp = new InputAction("SpeedUp", "<Keyboard>/enter");
    }
}
