using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    /// <Transition that will cover changing the scene>
    [SerializeField] private Transform transition;
    ///<Speed of the transition effect>
    [SerializeField] private float transitionSpeed;
    /// <Index of the next scene>
    private int nextScene;

    private void Awake()
    {
        /// <Plays the transition effect of the scene begining>
        transition.gameObject.SetActive(true);
        StartCoroutine("StartScene");
    }


    IEnumerator StartScene()
    {
        yield return new WaitForSeconds(transitionSpeed);
    }

    /// <param name="next">Index of the scene that should be loaded</param>
    /// <Sets the target scene and runs the transition effect of the current scene ending>
    public void LoadeNewScene(int next)
    {
        nextScene = next;
        transition.GetComponent<Animator>().SetTrigger("Start");
        StartCoroutine("EndScene");
    }


    /// <Waits for the transition to finished and loads the new scene>
    IEnumerator EndScene()
    {
        yield return new WaitForSeconds(transitionSpeed);
        SceneManager.LoadScene(nextScene);
    }
}
