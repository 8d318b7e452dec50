/*
 * Saves an AudioClip to Easy Save 2 as a field count, then its name, sample count, channel count,
 * frequency and raw sample data, and rebuilds the clip from that layout on load. The reader walks
 * the fields in the same order the writer emits them, so the two methods must change together.
 */
using System.ComponentModel;
using UnityEngine;
using UnityEngine.UI;

[EditorBrowsable (EditorBrowsableState.Never)]
public sealed class ES2_AudioClip : ES2Type {
	/// <summary>
	/// Registers the handler for AudioClip under type key 25 in the base type.
	/// </summary>
	public ES2_AudioClip () : base (typeof (AudioClip)) {key = 25;}

	public override void Write (object data, ES2Writer writer) {
		AudioClip ac = (AudioClip) data;
		// Writes the number of fields that follow (5); Read loops over this count.
		writer.writer.Write ((byte) 5);

		// GetData fills interleaved channels, so the buffer holds samples × channels floats; for
		// example, 44100 stereo samples need 88200 floats.
		float[] samples = new float[ac.samples * ac.channels];
		ac.GetData (samples, 0);
		writer.writer.Write (ac.name);
		writer.writer.Write (ac.samples);
		writer.writer.Write (ac.channels);
		writer.writer.Write (ac.frequency);
		// The array goes through ES2's own array writer rather than the raw stream, and
		// ReadArray<float> with ES2_float reads it back.
		writer.Write (samples);
	}

	public override object Read (ES2Reader reader) {
		AudioClip ac = null;

		string name = "";
		int samples = 0;
		int channels = 0;
		int frequency = 0;

		// With a count below 5 the clip is never created and null is returned; a count above 5
		// returns once index 5 is reached, leaving any extra data unread.
		int length = reader.reader.ReadByte ();
		for (int i = 0; i < length; i++) {
			switch(i) {
				case 0:
					name = reader.reader.ReadString();
					break;
				case 1:
					samples = reader.reader.ReadInt32();
					break;
				case 2:
					channels = reader.reader.ReadInt32();
					break;
				case 3:
					frequency = reader.reader.ReadInt32();
					break;
				case 4:
					// Creation waits for the fifth field because it needs the name, samples,
					// channels and frequency read in cases 0–3.
					ac = AudioClip.Create(name, samples, channels, frequency, false);
    				ac.SetData(reader.ReadArray<float>(new ES2_float()), 0);
					break;
				default:
					return ac;
			}
		}
		return ac;
	}

}
