// Stand-in for the engine's audio types (UnityEngine.AudioSource, AudioClip): they hold their
// values and play nothing.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.data = new float[lengthSamples * channels];
            return clip;
        }

        /// <summary>
        /// Past the clip's end this stops and leaves the rest of data untouched, and so does
        /// SetData, whereas Unity wraps both round to the clip's start.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length && offsetSamples * channels + i < this.data.Length; i++)
                data[i] = this.data[offsetSamples * channels + i];
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length && offsetSamples * channels + i < this.data.Length; i++)
                this.data[offsetSamples * channels + i] = data[i];
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
}
