// Stand-in for UnityEngine's audio types: nothing is heard; what would play is printed.
namespace UnityEngine
{
    // A named placeholder for a sound file.
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            HostLog.Write("music: " + NameOf(clip) + VolumeNote());
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            HostLog.Write("sound: " + NameOf(oneShot) + VolumeNote());
        }

        private static string NameOf(AudioClip audioClip)
        {
            return audioClip != null ? audioClip.name : "none";
        }

        // Full volume adds nothing to the line.
        private string VolumeNote()
        {
            return volume < 1f ? " (volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + ")" : "";
        }
    }
}
