// Stand-in for UnityEngine's AudioSource, Animation and Animator: no sound or pictures, each start
// (and a sound's stop) is printed for the player and the state kept for the scripts.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Engine.Print("sound " + name + " at " + volume.ToString("0.##", CultureInfo.InvariantCulture));
        }

        public void Stop()
        {
            if (isPlaying) Engine.Print("sound " + name + " stops");
            isPlaying = false;
        }

        public void Pause()
        {
            Stop();
        }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
    }

    /// <summary>
    /// A clip plays until another replaces it or Stop; a queued clip waits while another plays.
    /// </summary>
    public class Animation : Behaviour
    {
        AnimationState playing;
        Queue<AnimationState> queued = new Queue<AnimationState>();

        public bool Play(string animation)
        {
            playing = new AnimationState { name = animation };
            queued.Clear();
            Engine.Print("animation " + name + " " + animation);
            return true;
        }

        public AnimationState PlayQueued(string animation)
        {
            if (playing == null)
            {
                Play(animation);
                return playing;
            }
            AnimationState state = new AnimationState { name = animation };
            queued.Enqueue(state);
            return state;
        }

        public void Stop()
        {
            playing = null;
            queued.Clear();
        }

        public bool IsPlaying(string animation)
        {
            return playing != null && playing.name == animation;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string parameter, bool value)
        {
            bools[parameter] = value;
            Engine.Print("animation " + name + " " + parameter + " " + value);
        }

        public bool GetBool(string parameter)
        {
            return bools.ContainsKey(parameter) && bools[parameter];
        }
    }
}
