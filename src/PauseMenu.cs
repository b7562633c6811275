/*
 * Toggles pause by setting Time.timeScale to 0 or 1 and showing or hiding the canvas. One overload
 * serves input actions and the other plain calls, and both share the paused flag.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PauseMenu : MonoBehaviour
{
    private bool paused;
    [SerializeField] private GameObject canvas;

    public void PauseGame(InputAction.CallbackContext context)
    {
        // Started and canceled phases are ignored, so one key press toggles once.
        if (!context.performed)
        {
            return;
        }
        if (paused)
        {
            Time.timeScale = 1;
            canvas.SetActive(false);
        }
        else
        {
            Time.timeScale = 0;
            canvas.SetActive(true);

        }
        paused = !paused;
    }
    public void PauseGame()
    {
        if (paused)
        {
            Time.timeScale = 1;
            canvas.SetActive(false);
        }
        else
        {
            Time.timeScale = 0;
            canvas.SetActive(true);

        }
        paused = !paused;
    }
    
}
