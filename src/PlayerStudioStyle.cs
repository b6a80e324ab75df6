/*
 * Sets up a studio-scene player style: players stand rather than walk, get no chat bubble, and
 * carry a child capsule collider used for dragging. Once the body exists, it places guests, loads
 * a greeting clip and queues it for non-main roles. Individual and group pose clips are loaded
 * into the player's Animation and their names are kept in two lists, so the play methods can pick
 * from them and the remove methods can stop and destroy exactly those clips. Each play call starts
 * a coroutine that shifts the collider by the root bone's x offset.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerStudioStyle : PlayerStyle {

	/// <summary>
	/// Created in AddDragScript, read by FixedColliderPos, and destroyed and nulled in
	/// RemoveDragScript.
	/// </summary>
	private CapsuleCollider m_CapsuleCollider;

	/// <summary>
	/// Clip names added through AddAnimation, split by action type; PlayNextAnimation indexes the
	/// individual list, and the Remove methods destroy and clear both lists.
	/// </summary>
	private List<string> m_IndividualClips = new List<string>();
	private List<string> m_GroupClips = new List<string>();

	public PlayerStudioStyle() : base() {}

	public override PlayerMoveType StyleMoveType {
		get{ return PlayerMoveType.Walk; }
	}

	public override bool NeedChatBubble {
		get { return false; }
	}

	/// <summary>
	/// Used as the Animation state name for the greeting clip, both when adding it and when
	/// destroying it in BeRemoved.
	/// </summary>
	private string Hello {
		get { return "Hello" ; }
	}
	
	private void Start() {
	}
	
	/// <summary>
	/// If the body already exists, the body setup runs here straight away.
	/// </summary>
	public override void OnAwake() {
		AddDragScript();
		if(OwnerPlayer.BodyCreated){
			OnBodyCreated();
		}
	}

	public override void OnBodyCreated() {
		base.OnBodyCreated();
		StudioData.ChangePlayerPosition(StudioData.StudioState);
		StudioData.SetAllGuestLayer();
		OwnerPlayer.RoleTitle.gameObject.SetActive(StudioData.m_ShowTitle);
		if(AnimationLoader.StudioAniExist){
			if(OwnerPlayer.RoleAttr.IsBoy){
				OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloBoy)
				                 ,Hello);
			}else{
				OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.HelloGirl)
				                 ,Hello);
			}
			// The greeting plays once on layer 3, above the layer-2 stand and pose clips, and
			// starts at zero weight.
			OwnerAni[Hello].wrapMode = WrapMode.Once;
			OwnerAni[Hello].layer = 3;
			OwnerAni[Hello].weight = 0f;
			if(!OwnerPlayer.IsMainRole){
				// Queued, so it starts only after the current clip finishes; the main role does
				// not greet.
				OwnerAni.CrossFadeQueued(Hello);
			}
			if(StudioData.m_StudioBegin){
				StudioData.ReturnToStudio();
			}
		}
	}
	
	public override void AddWalkAnimation() {
		if(OwnerPlayer.RoleAttr.IsBoy){
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomBoy_A), AniMoveState.Stand.ToString());
		}else{
			OwnerAni.AddClip(AnimationLoader.GetAnimationClip(AnimationLoader.StandRoomGirl_A), AniMoveState.Stand.ToString());
		}
		// Stand loops on layer 2, the same layer as the pose clips, so StopSameLayer cross-fades
		// switch between them.
		OwnerAni[AniMoveState.Stand.ToString()].wrapMode = WrapMode.Loop;
		OwnerAni[AniMoveState.Stand.ToString()].layer = 2;
		OwnerAni[AniMoveState.Stand.ToString()].weight = 1f;

		if(OwnerPlayer.IsMainRole){
			OwnerAni.CrossFade(AniMoveState.Stand.ToString());
		}

	}

	public override void RemoveWalkAnimation() {
		if(OwnerAni != null ){
			OwnerAni.Stop();
			DestroyClip(OwnerAni, AniMoveState.Stand.ToString());
		}
	}

	public override void BeRemoved() {
		base.BeRemoved ();

		if(OwnerAni != null){
			OwnerAni.Stop();
			DestroyClip(OwnerAni, Hello);
		}
		RemoveIndividualAnimation();
		RemoveGroupAnimation();
		
		RemoveDragScript();
	}


	#region Studio
	public void AddIndividualAnimation(){
		List<string> actionList = StaticData.StudioInfoMgr.GetSingleActionList();
		for(int i=0; i<actionList.Count; i++){
			// The clip name is the same as the file name, so one string serves for both loading
			// and playing.
			string tempAniClip = OwnerPlayer.RoleAttr.IsBoy ? AnimationLoader.StudioSingleBoy : AnimationLoader.StudioSingleGirl;
			string fileName = tempAniClip + actionList[i];
			AddAnimation(fileName,fileName,StudioActionType.Individual);
		}
	}

	public void AddGroupAnimation(int groupActionId, StudioPlayerInfo playerInfo,StudioType studioType){
		string tempAniClip = playerInfo.m_Player.RoleAttr.IsBoy ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;
		string fileName = string.Empty;
		// Lover studios pick the position by gender (boy 0, girl 1) instead of the player's stored
		// position.
		if(studioType == StudioType.Lover){
			int tempPos = playerInfo.m_Player.RoleAttr.IsBoy ? 0 : 1;
			fileName =  tempAniClip + GetGroupClipNameByPos((uint)groupActionId, (byte)tempPos);
		}else{
			fileName =  tempAniClip + GetGroupClipNameByPos((uint)groupActionId, playerInfo.m_Position);
		}
		AddAnimation(fileName,fileName,StudioActionType.Group);
	}

	/// <summary>
	/// actionIndex is advanced through ref and wraps to 0: with 3 clips, index 2 plays the third
	/// clip, becomes 3 and resets to 0. An out-of-range index logs a warning and is not advanced.
	/// </summary>
	public void PlayNextAnimation(ref byte actionIndex){
		List<string> animationList = m_IndividualClips;
		if(animationList != null && animationList.Count > 0 && actionIndex >= 0 && actionIndex < animationList.Count){
			string animationClipName = animationList[actionIndex];
			// A clip missing from the Animation is skipped, but the index still advances.
			if(OwnerAni != null && !String.IsNullOrEmpty(animationClipName) && OwnerAni.GetClip(animationClipName)){
				OwnerAni.CrossFade(animationClipName,0.3f,PlayMode.StopSameLayer);
			}
			actionIndex++;
		}else{
			UnityEngine.Debug.LogWarning("Illegal animation clip to play,actionIndex=" + actionIndex);
		}
		if(actionIndex >= animationList.Count){
			actionIndex = 0;
		}
		StartCoroutine(FixedColliderPos());
	}
	
	public void PlayerGroupAnimation(int index, StudioPlayerInfo playerInfo, StudioType studioType){
		string tempAniClip = playerInfo.m_Player.RoleAttr.IsBoy ? AnimationLoader.StudioMultiBoy : AnimationLoader.StudioMultiGirl;
		string clipName = string.Empty;
		if(studioType == StudioType.Lover){
			int tempPos = playerInfo.m_Player.RoleAttr.IsBoy ? 0 : 1;
			clipName = tempAniClip + GetGroupClipNameByPos((uint)index, (byte)tempPos);
		}else{
			clipName = tempAniClip + GetGroupClipNameByPos((uint)index, playerInfo.m_Position);
		}
		if(OwnerAni != null){
			OwnerAni.CrossFade(AniMoveState.Stand.ToString(),0.3f,PlayMode.StopSameLayer);
			OwnerAni.CrossFade(clipName,0.3f,PlayMode.StopSameLayer);
		}
		StartCoroutine(FixedColliderPos());
	}
	
	
	public void PlayerDefaultAnimation(){
		if(OwnerAni != null){
			OwnerAni.CrossFade(AniMoveState.Stand.ToString(),0.3f,PlayMode.StopSameLayer);
		}
		StartCoroutine(FixedColliderPos());
	}
	
	
	/// <summary>
	/// Position ids 0 to 3 map to the four position clips; any other id, or an unknown group, gives
	/// an empty name.
	/// </summary>
	private string GetGroupClipNameByPos(uint index, byte posId){
		string clipName = string.Empty;
		CStudioGroupActionInfo groupInfo = StaticData.StudioInfoMgr.GetStudioActionGroupByID(index);
		if(groupInfo != null){
			if( posId == (byte)0){
				clipName = groupInfo.m_Pos1Ani;
			}else if(posId == (byte)1){
				clipName = groupInfo.m_Pos2Ani;
			}else if (posId == (byte)2){
				clipName = groupInfo.m_Pos3Ani;
			}else if (posId == (byte)3){
				clipName = groupInfo.m_Pos4Ani;
			}
		}
		return clipName;
	}
	
	public void RemoveIndividualAnimation(){
		if(OwnerAni != null){
			foreach(string value in m_IndividualClips){
				if(OwnerAni.IsPlaying(value)){
					OwnerAni.Stop(value);
				}
				DestroyClip(OwnerAni, value);
			}
			m_IndividualClips.Clear();
		}
	}
	
	public void RemoveGroupAnimation(){
		if(OwnerAni != null){
			foreach(string value in m_GroupClips){
				if(OwnerAni.IsPlaying(value)){
					OwnerAni.Stop(value);
				}
				DestroyClip(OwnerAni, value);
			}
			m_GroupClips.Clear();
		}
	}
	
	private void AddAnimation(string aniName ,string clipName, StudioActionType actionType){
		if(OwnerAni != null){
			AnimationClip aniClipObj = AnimationLoader.GetAnimationClip(aniName);
			// The name is recorded even when the loader returns no clip.
			if(aniClipObj != null){
				OwnerAni.AddClip(aniClipObj,clipName);
				OwnerAni[clipName].wrapMode = WrapMode.Once;
				OwnerAni[clipName].layer = 2;
				OwnerAni[clipName].weight = 1f;
			}
			
			if(actionType == StudioActionType.Individual){
				m_IndividualClips.Add(clipName);
			}else if(actionType == StudioActionType.Group){
				m_GroupClips.Add(clipName);
			}
		}
	}
	
	#endregion

	/// <summary>
	/// The capsule stands along the Y axis (direction 1), 2.2 high with radius 0.25, centred 1 unit
	/// up, on layer 8.
	/// </summary>
	private void AddDragScript(){
		GameObject playerObj = OwnerPlayer.gameObject;
			GameObject newObj = new GameObject();
			newObj.transform.parent = playerObj.transform;
			newObj.transform.localPosition = Vector3.zero;
			newObj.transform.localScale = Vector3.one;
			newObj.layer = 8;
			m_CapsuleCollider = newObj.AddComponent<CapsuleCollider>();
			m_CapsuleCollider.center = new Vector3(0f, 1f, 0f);
			m_CapsuleCollider.radius = 0.25f;
			m_CapsuleCollider.height = 2.2f;
			m_CapsuleCollider.direction = 1;
			newObj.AddComponent<Studio_PlayerDragItem>();
	}

	private void RemoveDragScript(){
		GameObject playerObj = OwnerPlayer.gameObject;
		if(playerObj != null &&  m_CapsuleCollider != null){
			// Destroying the child object also removes the drag component attached to it.
			GameObject.Destroy(m_CapsuleCollider.gameObject);
		}
		m_CapsuleCollider = null;
	}


	IEnumerator FixedColliderPos(){
		// A yielded non-null value that is not a yield instruction makes Unity resume the
		// coroutine one frame later.
		yield return 2;
		Vector3 pos = m_CapsuleCollider.center;
		// Mirrors the root bone's x offset: a root bone at x 0.4 sets the centre x to -0.4, while
		// y and z are kept.
		pos.x = -1 * OwnerPlayer.RoleBone.m_RootBone.localPosition.x;
		m_CapsuleCollider.center = pos;
	}
}
