// Stand-in for FMOD for Unity (FMODUnity, FMOD.Studio). Nothing sounds: each event instance keeps its
// playback state, and each one-shot, start and stop writes a line to standard output.
using System;

namespace FMODUnity
{
    [Serializable]
    public struct EventReference
    {
        public string Path;

        public bool IsNull => string.IsNullOrEmpty(Path);
    }

    public static class RuntimeManager
    {
        public static void PlayOneShot(EventReference eventReference, UnityEngine.Vector3 position = default) =>
            Console.WriteLine("sound: one-shot " + eventReference.Path);

        public static FMOD.Studio.EventInstance CreateInstance(EventReference eventReference) =>
            new FMOD.Studio.EventInstance(eventReference.Path);
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public enum PLAYBACK_STATE
    {
        PLAYING,
        STOPPED
    }

    /// <summary>A handle; the default one is not valid, and calls on it do nothing.</summary>
    public struct EventInstance
    {
        sealed class Instance
        {
            public string path;
            public PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
        }

        Instance instance;

        internal EventInstance(string path) { instance = new Instance { path = path }; }

        public bool isValid() => instance != null;

        public void start()
        {
            if (instance == null) return;
            instance.state = PLAYBACK_STATE.PLAYING;
            Console.WriteLine("sound: start " + instance.path);
        }

        public void stop(STOP_MODE mode)
        {
            if (instance == null) return;
            instance.state = PLAYBACK_STATE.STOPPED;
            Console.WriteLine("sound: stop " + instance.path);
        }

        /// <summary>The instance goes once it has stopped; its state stays readable through this handle.</summary>
        public void release() { }

        public void clearHandle() => instance = null;

        public void getPlaybackState(out PLAYBACK_STATE state) => state = instance != null ? instance.state : PLAYBACK_STATE.STOPPED;
    }
}
