// Stand-in for Unity's video player: a clip of some length that prepares on the next frame and plays
// in game time, then reports its loop point.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public VideoClip clip;
        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        bool preparing;
        double playedFor;

        public bool isPlaying { get; private set; }

        public void Prepare() => preparing = true;

        public void Play()
        {
            isPlaying = true;
            playedFor = 0;
        }

        internal override void Tick()
        {
            if (preparing)
            {
                preparing = false;
                prepareCompleted?.Invoke(this);
            }
            else if (isPlaying && (playedFor += Time.deltaTime) >= clip.length)
            {
                isPlaying = false;
                loopPointReached?.Invoke(this);
            }
        }
    }
}
