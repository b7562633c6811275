/*
 * Picks a background clip by the active scene's name and replays it whenever it stops. In Start it
 * sets the scene flags and looks up the clip, and Update uses the boss flag to choose how playback
 * restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicDelay : MonoBehaviour
{
    /// <summary>
    /// Taken from the same GameObject in Start, so an AudioSource must be present.
    /// </summary>
    AudioSource ac;
    [SerializeField]
    List<AudioClip> audioClips;
    bool isBossScene;
    bool isCreditScene;
    void Start()
    {
        ac = GetComponent<AudioSource>();
        Scene t = SceneManager.GetActiveScene();
        // The dev scene logs here and receives the main level clip in the last branch, with both
        // flags left false.
        if (t.name == "DevScene")
        {
            Debug.Log("DEVSCEEENE!");
        }
        if (t.name == "MainLevel")
        {
            isCreditScene = false;
            isBossScene = false;
            FindMusic("MainLevel");
            // The main level and menu also start the waiting coroutine, which never ends.
            StartCoroutine(MyMusicDelay());
        }
        else if (t.name == "BossScene")
        {
            isCreditScene = false;
            isBossScene = true;
            FindMusic("BossMusic");
        }
        else if (t.name == "MainMenu")
        {
            isCreditScene = false;
            isBossScene = false;
            FindMusic("MainMenu");
            StartCoroutine(MyMusicDelay());
        }
        else if (t.name == "CreditsScene")
        {
            isCreditScene = true;
            isBossScene = false;
            FindMusic("Credits");
        }
        else if (t.name == "DevScene")
        {
            FindMusic("MainLevel");
        }

    }

    void Update()
    {
        // Outside the boss scene, each stop starts another waiting coroutine and then replays at
        // once.
        if (!ac.isPlaying && !isBossScene)
        {
            StartCoroutine(MyMusicDelay());
            ac.Play();
        }
        else  if (!ac.isPlaying && isBossScene)
        {
            ac.Play();
        }
        else if (!ac.isPlaying && isCreditScene)
        {
            ac.Play();
        }
    }

    IEnumerator MyMusicDelay()
    {
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(5.0f, 12.0f));
        }
    }
    void FindMusic(string name)
    {

        // The match is on the clip asset's name; with several matches the last one wins, and with
        // none the clip stays unchanged.
        foreach (AudioClip t in audioClips)
        {
            if (t.name == name)
            {
                ac.clip = t;
            }
        }
    }
}
