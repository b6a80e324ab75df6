// Stand-in for the Unity engine: Animation as plain state; a playing state's time runs with the frame loop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public sealed class AnimationClip : Object
	{
		// Seconds; 0 for a clip whose data is absent (a Once play ends on the next frame).
		public float length { get; set; }
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			m_events.Add(evt);
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName = "";
		public string stringParameter = "";
		public int intParameter;
		public float time;
		public SendMessageOptions messageOptions;
	}

	public sealed class AnimationState
	{
		internal bool m_playing;
		internal bool m_fresh;

		public string name;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float time;
		public float speed = 1f;
		public float weight;
		public int layer;
		public bool enabled;

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		private static readonly List<Animation> s_all = new List<Animation>();

		private readonly List<AnimationState> m_states = new List<AnimationState>();
		private readonly List<string> m_queue = new List<string>();
		// The clips the object carries, as its layout lists them; they and the default clip are its states.
		[SerializeField]
		private AnimationClip[] m_Animations = new AnimationClip[0];
		private bool m_ClipsAdded;

		public AnimationClip clip;
		public WrapMode wrapMode;

		public Animation()
		{
			s_all.Add(this);
		}

		public AnimationState this[string name]
		{
			get
			{
				AddClips();
				return m_states.Find(s => s.name == name);
			}
		}

		public IEnumerator GetEnumerator()
		{
			AddClips();
			return m_states.ToArray().GetEnumerator();
		}

		private void AddClips()
		{
			if (!m_ClipsAdded)
			{
				m_ClipsAdded = true;
				foreach (AnimationClip c in m_Animations)
				{
					AddClip(c, c.name);
				}
				if (clip != null && this[clip.name] == null)
				{
					AddClip(clip, clip.name);
				}
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null)
			{
				Debug.LogError("AddClip: the clip for '" + newName + "' is null.");
				return;
			}
			AnimationState state = this[newName];
			if (state == null)
			{
				state = new AnimationState();
				state.name = newName;
				m_states.Add(state);
			}
			state.clip = clip;
			state.wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode;
		}

		public void RemoveClip(string clipName)
		{
			m_states.RemoveAll(s => s.name == clipName);
		}

		public void RemoveClip(AnimationClip clip)
		{
			m_states.RemoveAll(s => s.clip == clip);
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState state = this[name];
			return state != null ? state.clip : null;
		}

		public bool isPlaying
		{
			get { return m_states.Exists(s => s.m_playing); }
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.m_playing;
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (this[clip.name] == null)
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
		}

		public bool Play(string animation)
		{
			return Play(animation, PlayMode.StopSameLayer);
		}

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return false;
			}
			foreach (AnimationState s in m_states)
			{
				if (s != state && (mode == PlayMode.StopAll || s.layer == state.layer))
				{
					StopState(s);
				}
			}
			if (!state.m_playing)
			{
				state.m_fresh = true;
			}
			state.m_playing = true;
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		/// <summary>
		/// Every CrossFade overload switches at once and ignores fadeLength, whereas Unity fades
		/// the weights over that time (0.3 seconds by default).
		/// </summary>
		public void CrossFade(string animation)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}

		public AnimationState CrossFadeQueued(string animation)
		{
			return CrossFadeQueued(animation, 0.3f, QueueMode.CompleteOthers);
		}

		public AnimationState CrossFadeQueued(string animation, float fadeLength)
		{
			return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers);
		}

		/// <summary>
		/// Returns the named state itself and ignores fadeLength, whereas Unity's CrossFadeQueued
		/// returns a new copy of the state made for the queued play.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				return null;
			}
			if (queue == QueueMode.PlayNow || !isPlaying)
			{
				state.time = 0f;
				Play(animation, PlayMode.StopSameLayer);
			}
			else
			{
				m_queue.Add(animation);
			}
			return state;
		}

		public void Blend(string animation)
		{
			Blend(animation, 1f, 0.3f);
		}

		public void Blend(string animation, float targetWeight)
		{
			Blend(animation, targetWeight, 0.3f);
		}

		/// <summary>
		/// The weight is set at once and fadeLength is ignored, whereas Unity moves the weight
		/// toward targetWeight over fadeLength seconds.
		/// </summary>
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState state = this[animation];
			if (state != null)
			{
				state.m_fresh |= !state.m_playing;
				state.m_playing = true;
				state.enabled = true;
				state.weight = targetWeight;
			}
		}

		public void Stop()
		{
			m_queue.Clear();
			foreach (AnimationState s in m_states)
			{
				StopState(s);
			}
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				StopState(state);
			}
		}

		private static void StopState(AnimationState state)
		{
			state.m_playing = false;
			state.enabled = false;
			state.time = 0f;
		}

		public void Rewind()
		{
			foreach (AnimationState s in m_states)
			{
				s.time = 0f;
			}
		}

		public void Rewind(string name)
		{
			AnimationState state = this[name];
			if (state != null)
			{
				state.time = 0f;
			}
		}

		// Advances playing states and sends the clip events passed to this object; a Once state stops at its
		// end (a fresh play that ends at once passes all its events) and the next queued one starts.
		internal static void AdvanceAll(float deltaTime)
		{
			foreach (Animation ani in s_all.ToArray())
			{
				if (ani.m_destroyed)
				{
					s_all.Remove(ani);
					continue;
				}
				if (!ani.m_enabled || ani.gameObject == null || !ani.gameObject.activeInHierarchy)
				{
					continue;
				}
				foreach (AnimationState s in ani.m_states.ToArray())
				{
					if (s.m_playing)
					{
						ani.Advance(s, deltaTime);
					}
				}
				if (ani.m_queue.Count > 0 && !ani.isPlaying)
				{
					string next = ani.m_queue[0];
					ani.m_queue.RemoveAt(0);
					ani.CrossFadeQueued(next, 0f, QueueMode.PlayNow);
				}
			}
		}

		private void Advance(AnimationState s, float deltaTime)
		{
			float prev = s.m_fresh ? (s.time <= 0f ? float.NegativeInfinity : s.time - 1e-6f) : s.time;
			s.m_fresh = false;
			s.time += deltaTime * s.speed;
			float length = s.length;
			if (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default)
			{
				bool end = s.time >= length;
				if (end)
				{
					StopState(s);
				}
				SendEvents(s, prev, end ? float.PositiveInfinity : s.time);
				return;
			}
			if (length <= 0f)
			{
				return;
			}
			// Loop, PingPong and ClampForever all land here: time keeps rising and the events fire
			// again each cycle. Unity instead plays PingPong back and forth and holds ClampForever
			// on its last frame.
			prev = Mathf.Max(prev, -1e-6f);
			for (int cycle = Mathf.FloorToInt(prev / length); cycle <= Mathf.FloorToInt(s.time / length); cycle++)
			{
				SendEvents(s, prev - cycle * length, s.time - cycle * length);
			}
		}

		private void SendEvents(AnimationState s, float after, float upTo)
		{
			if (s.clip == null)
			{
				return;
			}
			foreach (AnimationEvent e in s.clip.m_events.ToArray())
			{
				if (e.time > after && e.time <= upTo && !m_destroyed)
				{
					gameObject.SendMessage(e.functionName, e, e.messageOptions);
				}
			}
		}
	}
}
