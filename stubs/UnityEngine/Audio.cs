// Stand-in for Unity's AudioClip and AudioSource: starting a sound prints one line (the device), nothing is heard.
using System.Globalization;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Sound(clip, volume, loop);
		}
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null) Sound(clip, volume * volumeScale, false);
		}
		static void Sound(AudioClip clip, float volume, bool loop) =>
			Engine.Print("sound: " + clip.name + " volume " + volume.ToString("0.##", CultureInfo.InvariantCulture) + (loop ? " loop" : ""));
	}
}
