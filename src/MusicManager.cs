/*
 * Keeps a hub and a gameplay music instance for the object's lifetime; Start creates both and
 * plays the hub track, and each switch fades one out while starting the other.
 */
using UnityEngine;
using FMODUnity;

public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;

    [Header("FMOD Events")]
    public EventReference hubMusic;
    public EventReference gameplayMusic;

    private FMOD.Studio.EventInstance hubInstance;
    private FMOD.Studio.EventInstance gameplayInstance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        hubInstance = RuntimeManager.CreateInstance(hubMusic);
        gameplayInstance = RuntimeManager.CreateInstance(gameplayMusic);

        hubInstance.start();
    }

    public void StartGameplayMusic()
    {
        hubInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        gameplayInstance.start();
    }

    public void StartHubMusic()
    {
        gameplayInstance.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
        hubInstance.start();
    }

    /// <summary>
    /// Both are stopped at once and released so FMOD can free them when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        hubInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
        gameplayInstance.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);

        hubInstance.release();
        gameplayInstance.release();
    }
}
