// Stand-in for Unity's Animation, Animator and AnimationClip: a clip is a length plus timed events; playing it only
// advances its time (scaled) and sends each event with SendMessage to the player's own object. Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		internal readonly List<(float time, string functionName)> events = new List<(float, string)>();
		public float length { get; set; } // setter: the stand-in's own
		public void AddEvent(float time, string functionName) // the stand-in's own (Unity: AddEvent(AnimationEvent))
		{
			int i = events.FindLastIndex(e => e.time <= time) + 1;
			events.Insert(i, (time, functionName));
		}
	}

	// Where a player is in its clip.
	internal sealed class Playback
	{
		float t;
		int next;
		internal bool playing;
		internal void Play() { t = 0; next = 0; playing = true; }
		internal void Advance(AnimationClip clip, Component owner, float dt)
		{
			if (!playing || clip == null) { playing = false; return; }
			t += dt;
			while (playing && next < clip.events.Count && clip.events[next].time <= t + 1e-5f) owner.gameObject.SendMessage(clip.events[next++].functionName);
			if (t >= clip.length - 1e-5f) playing = false;
		}
	}

	// Plays its clip from the start whenever it is enabled (as with playAutomatically).
	public class Animation : Behaviour
	{
		internal readonly Playback play = new Playback();
		public AnimationClip clip { get; set; }
		public bool isPlaying => on && play.playing && clip != null;
		public bool Play()
		{
			if (on) play.Play();
			return on;
		}
		internal override void Enabled() => play.Play();
		internal override void Disabled() => play.playing = false;
	}

	public class Animator : Behaviour
	{
		internal readonly Playback play = new Playback();
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public AnimationClip clip { get; set; } // the stand-in's own: the one state it plays
		public float speed { get; set; } = 1f;
		public void SetTrigger(string name) => parameters[name] = true;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(clip == null ? 0 : clip.length);
		internal override void Enabled() => play.Play();
		internal override void Disabled() => play.playing = false;
	}

	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(float length) { this.length = length; }
		public float length { get; }
	}
}
