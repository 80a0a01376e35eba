// Stand-in for Unity's Animation: clips are not simulated; Play marks the named clip playing until Stop.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        // The clip's name: the one last played.
        public string clip;

        public bool isPlaying { get; private set; }

        public bool Play(string animation)
        {
            clip = animation;
            isPlaying = true;
            return true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public bool IsPlaying(string name)
        {
            return isPlaying && clip == name;
        }
    }
}
