/*
 * Runs a player's physics and animation while in the amusement scene. AddMovingScript attaches a
 * capsule collider, a rigidbody, a movement motor and an animation controller, plus a
 * PlayerMoveController for the main role, and RemoveMovingScript destroys them. AddMovingScript
 * must therefore run before any method that touches playerCollider or playerRigidbody. Walk and
 * stand loops sit on layer 1, while action or scene, behaviour and state clips are loaded by
 * coroutines and cross-faded on layer 3 above them. Each of those channels keeps its current clip
 * name in a field, which the matching stop method uses to stop, destroy and release the clip
 * before clearing the name.
 */
using UnityEngine;

public class PlayerAmusementStyle : PlayerStyle
{
	private CapsuleCollider playerCollider;

	private Rigidbody playerRigidbody;

	/// <summary>
	/// Shared by the scene and action channels: each play method stops both coroutines and then
	/// overwrites this name.
	/// </summary>
	private string m_ActionAniName = string.Empty;

	private string m_BehaviourAniName = string.Empty;

	private string m_StateAniName = string.Empty;

	public override bool CanMove => true;

	public override void OnAwake()
	{
		if (OwnerPlayer.BodyCreated)
		{
			OnBodyCreated();
		}
	}

	public override void BeRemoved()
	{
		base.BeRemoved();
		// Tears down all three clip channels even when none is active; each Remove method releases
		// the stored name and resets it to empty.
		RemoveActionAnimation();
		RemoveBehaviourAnimation();
		RemoveStateAnimation();
	}

	public override void AddMovingScript()
	{
		GameObject gameObject = OwnerPlayer.gameObject;
		playerCollider = gameObject.AddComponent<CapsuleCollider>();
		// Direction 1 is the Y axis, so a capsule 1.8 tall centred at 0.87 spans from about -0.03
		// to 1.77 above the root.
		playerCollider.center = new Vector3(0f, 0.87f, 0f);
		playerCollider.radius = 0.2f;
		playerCollider.height = 1.8f;
		playerCollider.direction = 1;
		playerRigidbody = gameObject.AddComponent<Rigidbody>();
		playerRigidbody.useGravity = true;
		// Locking X and Z rotation keeps physics from tipping the body over while still letting it
		// turn about Y.
		playerRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		OwnerPlayer.MovementMotor = gameObject.AddComponent<PlayerMovementMotor>();
		gameObject.AddComponent<AnimationMoveController>();
		if (OwnerPlayer.IsMainRole)
		{
			PlayerMoveController playerMoveController = gameObject.AddComponent<PlayerMoveController>();
			if (playerMoveController != null)
			{
				playerMoveController.m_SceneId = SceneMove.Amusement;
			}
		}
	}

	public override void RemoveMovingScript()
	{
		GameObject gameObject = OwnerPlayer.gameObject;
		// Unity's overloaded comparison also treats a destroyed object as null, so teardown after
		// the object is gone does nothing.
		if (!(gameObject != null))
		{
			return;
		}
		AnimationMoveController component = gameObject.GetComponent<AnimationMoveController>();
		if (component != null)
		{
			Object.Destroy(component);
		}
		PlayerMovementMotor component2 = gameObject.GetComponent<PlayerMovementMotor>();
		if (component2 != null)
		{
			Object.Destroy(component2);
		}
		// Collider and rigidbody are destroyed through the fields cached in AddMovingScript; the
		// other components are found by lookup.
		if (playerRigidbody != null)
		{
			Object.Destroy(playerRigidbody);
		}
		if (playerCollider != null)
		{
			Object.Destroy(playerCollider);
		}
		// Mirrors AddMovingScript, which gives a PlayerMoveController only to the main role.
		if (OwnerPlayer.IsMainRole)
		{
			PlayerMoveController component3 = gameObject.GetComponent<PlayerMoveController>();
			if (component3 != null)
			{
				Object.Destroy(component3);
			}
		}
	}

	private void ShowPlayer()
	{
		playerCollider.isTrigger = false;
		playerRigidbody.useGravity = true;
		OwnerPlayer.IsToShow = true;
		PlayMoveAnimation(AniMoveState.Stand);
	}

	private void HidePlayer()
	{
		// As a trigger with gravity off, the hidden body neither collides nor falls; ShowPlayer
		// restores both and returns to the stand loop.
		playerCollider.isTrigger = true;
		playerRigidbody.useGravity = false;
		OwnerPlayer.IsToShow = false;
	}

	public void PlaySceneAnimation(string aniName)
	{
		// Unlike PlayActionAnimation there is no same-name check, so asking for the current clip
		// again tears it down and restarts it.
		StopSceneAnimation();
		m_ActionAniName = aniName;
		StartCoroutine("AddSceneAnimation", aniName);
	}

	private void StopSceneAnimation()
	{
		// An action clip still loading would add itself under the name the scene clip now holds.
		StopCoroutine("AddSceneAnimation");
		StopCoroutine("AddActionAnimation");
		if (OwnerAni != null && OwnerAni.GetClip(m_ActionAniName) != null)
		{
			OwnerAni.Stop(m_ActionAniName);
			DestroyClip(OwnerAni, m_ActionAniName);
			AnimationLoader.ReleaseSignleAnimation(m_ActionAniName);
		}
		m_ActionAniName = string.Empty;
	}

	private void PlayActionAnimation(string aniName)
	{
		// Empty names and the clip already playing are ignored, so repeated requests neither
		// reload nor restart it.
		if (!string.IsNullOrEmpty(aniName) && !m_ActionAniName.Equals(aniName))
		{
			StopActionAnimation();
			m_ActionAniName = aniName;
			StartCoroutine("AddActionAnimation", aniName);
		}
	}

	private void StopActionAnimation()
	{
		StopCoroutine("AddActionAnimation");
		StopCoroutine("AddSceneAnimation");
		if (OwnerAni != null && OwnerAni.GetClip(m_ActionAniName) != null)
		{
			OwnerAni.Stop(m_ActionAniName);
			DestroyClip(OwnerAni, m_ActionAniName);
			AnimationLoader.ReleaseAnimation(m_ActionAniName);
		}
		m_ActionAniName = string.Empty;
	}

	private void PlayBehaviourAnimation(AmuseAniEventParam param)
	{
		if (!string.IsNullOrEmpty(param.m_AniName) && !m_BehaviourAniName.Equals(param.m_AniName))
		{
			// The stop call resets the collider to solid and turns gravity on, so the switch to a
			// trigger without gravity must come after it.
			StopBehaviourAnimation();
			playerCollider.isTrigger = true;
			playerRigidbody.useGravity = false;
			m_BehaviourAniName = param.m_AniName;
			StartCoroutine("AddBehaviourAnimation", param);
		}
	}

	private void PlayStateAnimation(AmuseAniEventParam param)
	{
		if (!string.IsNullOrEmpty(param.m_AniName) && !m_StateAniName.Equals(param.m_AniName))
		{
			StopStateAnimation();
			playerCollider.isTrigger = true;
			playerRigidbody.useGravity = false;
			m_StateAniName = param.m_AniName;
			StartCoroutine("AddStateAnimation", param);
		}
		else
		{
			// When nothing new starts, the finish callback still fires at once so the caller is
			// not left waiting.
			param?.OnFinish();
		}
	}

	private void StopBehaviourAnimation()
	{
		playerCollider.isTrigger = false;
		playerRigidbody.useGravity = true;
		StopCoroutine("AddBehaviourAnimation");
		if (OwnerAni != null && OwnerAni.GetClip(m_BehaviourAniName) != null)
		{
			OwnerAni.Stop(m_BehaviourAniName);
			DestroyClip(OwnerAni, m_BehaviourAniName);
			AnimationLoader.ReleaseAnimation(m_BehaviourAniName);
		}
		m_BehaviourAniName = string.Empty;
	}

	private void StopStateAnimation()
	{
		playerCollider.isTrigger = false;
		playerRigidbody.useGravity = true;
		StopCoroutine("AddStateAnimation");
		if (OwnerAni != null && OwnerAni.GetClip(m_StateAniName) != null)
		{
			OwnerAni.Stop(m_StateAniName);
			DestroyClip(OwnerAni, m_StateAniName);
			AnimationLoader.ReleaseAnimation(m_StateAniName);
		}
		m_StateAniName = string.Empty;
	}

	public override void AddWalkAnimation()
	{
		// No walk or stand clips are added until the loader reports these animations are present.
		if (!AnimationLoader.WeddingAniExist)
		{
			return;
		}
		if (OwnerPlayer.RoleAttr.IsBoy)
		{
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A), AniMoveState.Stand.ToString());
			if (CanMove)
			{
				OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkBoy), AniMoveState.Move.ToString());
				OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
				OwnerAni[AniMoveState.Move.ToString()].layer = 1;
				OwnerAni[AniMoveState.Move.ToString()].weight = 1f;
				// Move playback speed follows the motor's walking speed, or 1 when no motor is
				// attached.
				OwnerAni[AniMoveState.Move.ToString()].speed = (OwnerPlayer.GetComponent<PlayerMovementMotor>() != null) ? OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed : 1f;
			}
		}
		else
		{
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString());
			if (CanMove)
			{
				OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.WalkGirl), AniMoveState.Move.ToString());
				OwnerAni[AniMoveState.Move.ToString()].wrapMode = WrapMode.Loop;
				OwnerAni[AniMoveState.Move.ToString()].layer = 1;
				OwnerAni[AniMoveState.Move.ToString()].weight = 1f;
				OwnerAni[AniMoveState.Move.ToString()].speed = (OwnerPlayer.GetComponent<PlayerMovementMotor>() != null) ? OwnerPlayer.GetComponent<PlayerMovementMotor>().m_WalkingSpeed : 1f;
			}
		}
		OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
		OwnerAni[AniMoveState.Stand.ToString()].layer = 1;
		OwnerAni[AniMoveState.Stand.ToString()].weight = 1f;
		// Picks Move when the motor already reports movement, so adding the clips mid-walk does
		// not snap the player to standing.
		AniMoveState state = ((OwnerPlayer.MovementMotor != null && OwnerPlayer.MovementMotor.IsMoving) ? AniMoveState.Move : AniMoveState.Stand);
		PlayMoveAnimation(state);
	}

	public override void RemoveWalkAnimation()
	{
		if (OwnerAni != null)
		{
			OwnerAni.Stop();
			DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
			DestroyClip(OwnerAni, AniMoveState.Move.ToString());
		}
	}

	private System.Collections.IEnumerator AddSceneAnimation(string aniName)
	{
		System.Collections.IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
		// Steps the loader's enumerator by hand, one MoveNext per frame, so loading is spread
		// across frames inside this coroutine.
		while (itor.MoveNext())
		{
			yield return null;
		}
		if (AnimationLoader.GetAnimationClip(aniName) != null)
		{
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName);
			OwnerAni[aniName].wrapMode = WrapMode.Once;
			// Layer 3 outranks the layer 1 stand and walk loops, so this once-only clip overrides
			// them while it plays.
			OwnerAni[aniName].layer = 3;
			OwnerAni[aniName].weight = 1f;
			OwnerAni.CrossFade(aniName);
		}
		else
		{
			Debug.LogError("Can not get animationclip when enter amusement");
		}
	}

	private System.Collections.IEnumerator AddActionAnimation(string aniName)
	{
		System.Collections.IEnumerator itor = AnimationLoader.LoadSingleAnimation(aniName);
		while (itor.MoveNext())
		{
			yield return null;
		}
		if (AnimationLoader.GetAnimationClip(aniName) != null)
		{
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(aniName), aniName);
			OwnerAni[aniName].wrapMode = WrapMode.Loop;
			OwnerAni[aniName].layer = 3;
			// Cross-fades by the stored name, which the play method set to aniName before starting
			// this coroutine.
			OwnerAni.CrossFade(m_ActionAniName);
		}
	}

	private System.Collections.IEnumerator AddBehaviourAnimation(AmuseAniEventParam param)
	{
		System.Collections.IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_BehaviourAniName);
		while (itor.MoveNext())
		{
			yield return null;
		}
		if (AnimationLoader.GetAnimationClip(m_BehaviourAniName) != null)
		{
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(m_BehaviourAniName), m_BehaviourAniName);
			// m_Duration is a start offset: with a 4 second clip and a duration of 1.5, playback
			// begins 1.5 seconds in; a duration at or beyond the clip length leaves the clip added
			// but not played.
			if (param.m_Duration < OwnerAni[m_BehaviourAniName].length)
			{
				OwnerAni[m_BehaviourAniName].time = param.m_Duration;
				OwnerAni[m_BehaviourAniName].wrapMode = param.m_WrapMode;
				OwnerAni[m_BehaviourAniName].layer = 3;
				OwnerAni.CrossFade(m_BehaviourAniName);
			}
		}
	}

	private System.Collections.IEnumerator AddStateAnimation(AmuseAniEventParam param)
	{
		System.Collections.IEnumerator itor = AnimationLoader.LoadSingleAnimation(m_StateAniName);
		while (itor.MoveNext())
		{
			yield return null;
		}
		if (AnimationLoader.GetAnimationClip(m_StateAniName) != null)
		{
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(m_StateAniName), m_StateAniName);
			if (param.m_Duration < OwnerAni[m_StateAniName].length)
			{
				OwnerAni[m_StateAniName].wrapMode = param.m_WrapMode;
				OwnerAni[m_StateAniName].layer = 3;
				OwnerAni.CrossFade(m_StateAniName);
			}
			// Waits out the full clip length frame by frame, even when the clip was not
			// cross-faded; a 2 second clip at 60 frames per second takes about 120 frames.
			float time = OwnerAni[m_StateAniName].length;
			while (time > 0f)
			{
				time -= Time.deltaTime;
				yield return null;
			}
		}
		// Also reached when the clip failed to load, so a failed load still fires the callback;
		// StopStateAnimation then restores solid collision and gravity.
		param.OnFinish();
		StopStateAnimation();
	}

	private void RemoveActionAnimation()
	{
		if (OwnerAni != null)
		{
			OwnerAni.Stop();
			DestroyClip(OwnerAni, m_ActionAniName);
		}
		// Released even when OwnerAni is gone, then the name is cleared so a later stop finds
		// nothing to remove.
		AnimationLoader.ReleaseAnimation(m_ActionAniName);
		m_ActionAniName = string.Empty;
	}

	private void RemoveBehaviourAnimation()
	{
		if (OwnerAni != null)
		{
			OwnerAni.Stop();
			DestroyClip(OwnerAni, m_BehaviourAniName);
		}
		AnimationLoader.ReleaseAnimation(m_BehaviourAniName);
		m_BehaviourAniName = string.Empty;
	}

	private void RemoveStateAnimation()
	{
		if (OwnerAni != null)
		{
			OwnerAni.Stop();
			DestroyClip(OwnerAni, m_StateAniName);
		}
		AnimationLoader.ReleaseAnimation(m_StateAniName);
		m_StateAniName = string.Empty;
	}
}
