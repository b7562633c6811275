// Stand-in for Unity's Input System package: a plain replacement, not Unity. A control is a value
// by path, which the host sets through InputSystem.SetControl (a key or button: 1 down, 0 up);
// every enabled action bound to it reacts as Unity's actions do.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started,
        Performed,
        Canceled
    }

    public static class InputSystem
    {
        static readonly Dictionary<string, Vector2> values = new Dictionary<string, Vector2>();
        internal static List<InputAction> enabled = new List<InputAction>();

        public static void SetControl(string path, Vector2 value)
        {
            Vector2 before = Read(path);
            values[path] = value;
            foreach (InputAction action in enabled.Where(a => a.path == path).ToArray())
            {
                action.Changed(before, value);
            }
        }

        internal static Vector2 Read(string path)
        {
            return values.GetValueOrDefault(path);
        }

        internal static void Reset()
        {
            values.Clear();
            enabled.Clear();
        }
    }

    public class InputAction
    {
        public readonly string name;
        internal readonly string path;
        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name, string binding)
        {
            this.name = name;
            path = binding;
        }

        public bool enabled
        {
            get { return InputSystem.enabled.Contains(this); }
        }

        public void Enable()
        {
            if (!enabled)
            {
                InputSystem.enabled.Add(this);
            }
        }

        // An action in progress is canceled.
        public void Disable()
        {
            if (InputSystem.enabled.Remove(this) && InputSystem.Read(path) != Vector2.zero)
            {
                Raise(canceled, InputActionPhase.Canceled, Vector2.zero);
            }
        }

        public T ReadValue<T>() where T : struct
        {
            return CallbackContext.As<T>(InputSystem.Read(path));
        }

        // From rest to actuated: started, then performed; a change while actuated: performed;
        // back to rest: canceled.
        internal void Changed(Vector2 before, Vector2 after)
        {
            if (after == before)
            {
                return;
            }
            if (after == Vector2.zero)
            {
                Raise(canceled, InputActionPhase.Canceled, after);
                return;
            }
            if (before == Vector2.zero)
            {
                Raise(started, InputActionPhase.Started, after);
            }
            Raise(performed, InputActionPhase.Performed, after);
        }

        // A callback on a destroyed behaviour is skipped: in Unity it throws at its first engine call.
        // An exception in a callback is logged, and the others still run.
        void Raise(Action<CallbackContext> callbacks, InputActionPhase phase, Vector2 value)
        {
            foreach (Action<CallbackContext> callback in callbacks?.GetInvocationList() ?? new Delegate[0])
            {
                if (!(callback.Target is Object owner) || owner)
                {
                    Engine.Invoke(callback.Target ?? this, () => { callback(new CallbackContext { phase = phase, value = value }); return null; });
                }
            }
        }

        public struct CallbackContext
        {
            internal InputActionPhase phase;
            internal Vector2 value;

            public bool performed
            {
                get { return phase == InputActionPhase.Performed; }
            }

            public bool canceled
            {
                get { return phase == InputActionPhase.Canceled; }
            }

            public T ReadValue<T>() where T : struct
            {
                return As<T>(value);
            }

            // A button reads as a float, a stick or a position as a Vector2.
            internal static T As<T>(Vector2 value)
            {
                return typeof(T) == typeof(float) ? (T)(object)value.x : (T)(object)value;
            }
        }
    }

    public class InputActionAsset
    {
        readonly InputAction[] actions;

        public InputActionAsset(params InputAction[] actions)
        {
            this.actions = actions;
        }

        public void Enable()
        {
            Array.ForEach(actions, a => a.Enable());
        }

        public void Disable()
        {
            Array.ForEach(actions, a => a.Disable());
        }
    }

    public class PlayerInput : MonoBehaviour
    {
        public InputActionAsset actions;
    }

    public class Mouse
    {
        public static readonly Mouse current = new Mouse();

        public void WarpCursorPosition(Vector2 position)
        {
            InputSystem.SetControl("<Mouse>/position", position);
        }
    }
}
