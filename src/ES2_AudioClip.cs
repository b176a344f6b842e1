/*
 * Saves an AudioClip as a property count followed by name, sample count, channel count, frequency
 * and the raw float samples. Loading reads the count, then the properties by position, and
 * rebuilds the clip from the first four once the samples arrive.
 */
using UnityEngine;
using System.ComponentModel;

/// <summary>
/// User type ES2_AudioClip used to save and load a AudioClip.<br />
/// ES2Type for UnityEngine.AudioClip data.<br />
/// <i>"This class is for internal use only. It does not need to be used in user scripts."</i>
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ES2_AudioClip : ES2Type
{
	public ES2_AudioClip() : base(typeof(AudioClip))
	{
		this.key = 25;
	}
	public override void Write(object data, ES2Writer writer)
	{
		AudioClip clip = (AudioClip)data;

        // Read uses this count to decide how many positional properties to take.
        writer.writer.Write((byte)5);     // There are 5 properties to save

		// GetData fills interleaved samples for every channel, so 1000 samples in stereo need a
		// 2000-float buffer.
		float[] samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
        writer.writer.Write(clip.name);                 // 0
        writer.writer.Write(clip.samples);              // 1
		writer.writer.Write(clip.channels);             // 2
		writer.writer.Write(clip.frequency);            // 3
        writer.Write<float>(samples);                   // 4
    }
    public override object Read(ES2Reader reader)
	{
		// If fewer than five properties were saved, case 4 never runs and null is returned.
		AudioClip value = null;
        string _name = string.Empty;
        int _samples = 0;
        int _channels = 0;
        int _frequency = 0;

        int numProperties = reader.reader.ReadByte();
        for (int i = 0; i < numProperties; i++)
        {
            // The loop index picks the property, so the fields must arrive in saved order. Case 4
            // depends on name, samples, channels and frequency already being set.
            switch (i)
            {
                case 0:
                    _name = reader.reader.ReadString();
                    break;
                case 1:
                    _samples = reader.reader.ReadInt32();
                    break;
                case 2:
                    _channels = reader.reader.ReadInt32();
                    break;
                case 3:
                    _frequency = reader.reader.ReadInt32();
                    break;
                case 4:
                    value = AudioClip.Create(_name, _samples, _channels, _frequency, false);            
                    value.SetData(reader.ReadArray<float>(new ES2_float()), 0);
                    break;
                // A count above five returns right after the clip is built, without reading
                // further.
                default:
                    return value;
            }
        }
        return value;
    }
}
