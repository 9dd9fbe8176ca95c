/*
 * Prepares the intro clip, plays it once preparation completes, and loads the next scene by name
 * when the clip reaches its end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class StartCutscene : MonoBehaviour
{
    public VideoPlayer videoPlayer;
    public VideoClip introVideo;

    void Start()
    {
        videoPlayer.clip = introVideo;
        videoPlayer.prepareCompleted += OnPrepared;
        videoPlayer.loopPointReached += OnIntroFinished;
        videoPlayer.Prepare();
    }

    void OnPrepared(VideoPlayer vp)
    {
        videoPlayer.Play();
    }

    void OnIntroFinished(VideoPlayer vp)
    {
        Debug.Log("Intro Finished");
        // Unsubscribed so a second end notification cannot load the scene again.
        videoPlayer.loopPointReached -= OnIntroFinished;
        SceneManager.LoadScene("Cysavik_Testing");
    }
}
