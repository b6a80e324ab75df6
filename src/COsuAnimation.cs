/*
 * Drives the on-screen side of a rhythm match. It pools note views and hit-rank effects, and turns
 * timeline callbacks into note spawns, countdown animations, camera focus and dance messages to
 * the seated players. OnOperator takes a view from a pool and binds it to its COsuOperator and to
 * this controller. OnOperatorEnd and ReleaseOperator are the public entry points for a finished
 * note: they score the rank into m_result, report marks to m_Match, update the combo display, play
 * a pooled rank effect and return the view. Round callbacks keep mRoundIndex and the per-round
 * results in step and decide full combo at round end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class COsuAnimation : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Click;

	[SerializeField]
	private GameObject m_ShortSlide;

	[SerializeField]
	private GameObject m_PressOn;

	[SerializeField]
	private GameObject m_Slide;

	[SerializeField]
	private RhythmRankFx[] m_Ranks;

	[SerializeField]
	private Transform m_OpParent;

	[SerializeField]
	private COsuBeginCount m_RoundBeginCount;

	[SerializeField]
	private CShowTimeFx m_ShowTimeFx;

	[SerializeField]
	private Animation m_ReadyAni;

	[SerializeField]
	private Animation m_GoAni;

	[SerializeField]
	private COsuCombo m_Combo;

	[SerializeField]
	private GameObject m_AllCombo;

	/// <summary>
	/// Pool of idle rank effects per rank, indexed by rank value minus one in the same order as
	/// m_Ranks.
	/// </summary>
	private List<RhythmRankFx>[] m_oRanks;

	private bool m_bIsDancer;

	[SerializeField]
	private COsuMatch m_Match;

	/// <summary>
	/// Pool of idle note views per operator type, indexed by the type's integer value, so only the
	/// first three types are pooled.
	/// </summary>
	private List<GameObject>[] m_RegulationOps = new List<GameObject>[3];

	/// <summary>
	/// One all-combo state machine per room seat 0 to 3; a slot stays null when its seat is empty.
	/// </summary>
	private PlayMakerFSM[] m_AllCombos = new PlayMakerFSM[4];

	private COsuResult m_result = new COsuResult();

	/// <summary>
	/// Starts at 1 and is raised by OnOsuRoundBegin; it is the round number sent to m_Match.
	/// </summary>
	private int mRoundIndex = 1;

	public COsuMatch Match
	{
		get
		{
			return m_Match;
		}
	}

	private void Awake()
	{
		m_oRanks = new List<RhythmRankFx>[m_Ranks.Length];
		for (int i = 0; i < m_Ranks.Length; i++)
		{
			m_oRanks[i] = new List<RhythmRankFx>();
		}
		for (int j = 0; j < m_RegulationOps.Length; j++)
		{
			m_RegulationOps[j] = new List<GameObject>();
		}
		// Pre-builds 20 effects per rank and 20 click and short-slide views. Press-on views are
		// not pre-built and are only created on demand in GetRegulationOp.
		InitRankFxList(20, BeatResultRank.Miss);
		InitRankFxList(20, BeatResultRank.Bad);
		InitRankFxList(20, BeatResultRank.Cool);
		InitRankFxList(20, BeatResultRank.Good);
		InitRankFxList(20, BeatResultRank.Perfect);
		InitRegulationOpList(20, EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK);
		InitRegulationOpList(20, EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE);
		m_result.InitOsuResult();
		for (int k = 0; k < 4; k++)
		{
			NewPlayer roomPlayerByPos = RoomData.GetRoomPlayerByPos(k);
			// The all-combo object is parented to the player's fixed pivot and raised to head
			// height by gender. Because it lives outside this object, OnDestroy has to delete it.
			if ((Object)roomPlayerByPos != (Object)null)
			{
				m_AllCombos[k] = ((GameObject)Object.Instantiate(m_AllCombo)).GetComponent<PlayMakerFSM>();
				m_AllCombos[k].transform.parent = roomPlayerByPos.RolePivot.PivotFixed;
				if (roomPlayerByPos.RoleAttr.IsBoy)
				{
					m_AllCombos[k].transform.localPosition = new Vector3(0f, 2.09484f, 0f);
				}
				else
				{
					m_AllCombos[k].transform.localPosition = new Vector3(0f, 1.98f, 0f);
				}
			}
		}
	}

	private void InitRankFxList(int nNum, BeatResultRank eResultRank)
	{
		// A rank value minus one selects the prefab, so m_Ranks must list prefabs in rank order
		// starting from the rank whose value is one.
		int num = (int)(eResultRank - 1);
		for (int i = 0; i < nNum; i++)
		{
			GameObject gameObject = (GameObject)Object.Instantiate(m_Ranks[num].gameObject);
			gameObject.transform.parent = m_OpParent;
			gameObject.transform.localScale = Vector3.one;
			RhythmRankFx component = gameObject.GetComponent<RhythmRankFx>();
			// ReleaseRanks files the instance by the component's own ResultRank, not by
			// eResultRank, so each prefab must carry the rank it stands for.
			component.Stop();
			ReleaseRanks(component);
		}
	}

	private void InitRegulationOpList(int nNum, EOSU_OPERATOR_TYPE eType)
	{
		GameObject gameObject = null;
		int num = (int)eType;
		List<GameObject> list = m_RegulationOps[num];
		for (int i = 0; i < nNum; i++)
		{
			if (eType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK)
			{
				gameObject = (GameObject)Object.Instantiate(m_Click);
			}
			else if (eType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE)
			{
				gameObject = (GameObject)Object.Instantiate(m_ShortSlide);
			}
			else
			{
				gameObject = (GameObject)Object.Instantiate(m_PressOn);
			}
			// The type's integer is stored as the name so that ReleaseOperator can parse it back
			// and pick the right pool.
			gameObject.name = num.ToString();
			gameObject.transform.parent = m_OpParent;
			gameObject.SetActive(false);
			list.Add(gameObject);
		}
	}

	private RhythmRankFx GetRanks(BeatResultRank eRank)
	{
		RhythmRankFx cOsuRankFx = null;
		GameObject gameObject = null;
		int num = (int)(eRank - 1);
		// An out-of-range rank yields null. Otherwise the front of the pool is reused, and a fresh
		// instance is made once the pool is empty.
		if (num < m_Ranks.Length)
		{
			List<RhythmRankFx> list = m_oRanks[num];
			if (list.Count > 0)
			{
				cOsuRankFx = list[0];
				list.RemoveAt(0);
			}
			else
			{
				gameObject = (GameObject)Object.Instantiate(m_Ranks[num].gameObject);
				gameObject.transform.parent = m_OpParent;
				gameObject.transform.localScale = Vector3.one;
				cOsuRankFx = gameObject.GetComponent<RhythmRankFx>();
			}
		}
		if (cOsuRankFx != null)
		{
			cOsuRankFx.gameObject.SetActive(true);
		}
		return cOsuRankFx;
	}

	private void ReleaseRanks(RhythmRankFx oRankFx)
	{
		if ((int)(oRankFx.ResultRank - 1) < m_Ranks.Length)
		{
			// Parks the effect far off-screen before hiding it, so a reused effect never flashes
			// at its last spot.
			oRankFx.transform.position = new Vector3(1000f, 1000f, -100f);
			oRankFx.gameObject.SetActive(false);
			m_oRanks[(int)(oRankFx.ResultRank - 1)].Add(oRankFx);
		}
	}

	private GameObject GetRegulationOp(EOSU_OPERATOR_TYPE eType)
	{
		GameObject gameObject = null;
		int num = (int)eType;
		if (num < m_RegulationOps.Length)
		{
			List<GameObject> list = m_RegulationOps[num];
			if (list.Count > 0)
			{
				gameObject = list[0];
				list.RemoveAt(0);
			}
			else
			{
				if (eType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK)
				{
					gameObject = (GameObject)Object.Instantiate(m_Click);
				}
				else if (eType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE)
				{
					gameObject = (GameObject)Object.Instantiate(m_ShortSlide);
				}
				else
				{
					gameObject = (GameObject)Object.Instantiate(m_PressOn);
				}
				gameObject.name = num.ToString();
				gameObject.transform.parent = m_OpParent;
			}
		}
		if ((Object)gameObject != (Object)null)
		{
			gameObject.SetActive(true);
		}
		return gameObject;
	}

	private void ReleaseRegulationOp(EOSU_OPERATOR_TYPE eType, GameObject oResult)
	{
		int num = (int)eType;
		if (num < m_Ranks.Length)
		{
			m_RegulationOps[num].Add(oResult);
		}
	}

	private GameObject GetOperator(COsuOperator coo)
	{
		EOSU_OPERATOR_TYPE opType = coo.OpType;
		GameObject result = null;
		// Click, short-slide and press-on views come from the pools. A slide uses the object built
		// for it in OnMatchPrepare.
		if (opType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK || opType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE || opType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_PRESSON)
		{
			result = GetRegulationOp(opType);
		}
		else if (opType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SLIDE)
		{
			COsuOperatorSlide cOsuOperatorSlide = coo as COsuOperatorSlide;
			if (cOsuOperatorSlide != null)
			{
				result = cOsuOperatorSlide.gameObject;
				// Clearing the operator's reference hands its slide object out only once.
				cOsuOperatorSlide.gameObject = null;
			}
		}
		return result;
	}

	public void ReleaseOperator(GameObject go)
	{
		int result = 0;
		// The name holds the type number set at creation. If it fails to parse, result stays 0 and
		// the view goes back to the click pool. The mapping only works if click, short-slide and
		// press-on have integer values 0, 1 and 2.
		int.TryParse(go.name, out result);
		Vector3 position = go.transform.position;
		// Resets depth to -0.5 before the view is returned.
		position.z = -0.5f;
		go.transform.position = position;
		if (result == 0)
		{
			ReleaseRegulationOp(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_CLICK, go);
		}
		else if (result == 1)
		{
			ReleaseRegulationOp(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SHORTSLIDE, go);
		}
		else if (result == 2)
		{
			ReleaseRegulationOp(EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_PRESSON, go);
		}
		else if (result == 3)
		{
			// Slide views carry the name "3" and are only hidden, never pooled.
			go.SetActive(false);
		}
	}

	public void OnOperatorEnd(GameObject go, COsuOperator coo, BeatResultRank eRank)
	{
		m_result.AddRank(eRank);
		// The mark and combo reported to the match come from m_result after this rank has been
		// added.
		m_Match.HandleBeatMark(mRoundIndex, m_result.LatestBeatMark.Value, m_result.ComboCount.Value);
		// Miss and Bad reset the combo display and other ranks raise it. A rank with value 0
		// leaves it unchanged but still plays its effect.
		if (eRank != 0)
		{
			if (eRank == BeatResultRank.Miss || eRank == BeatResultRank.Bad)
			{
				m_Combo.ComboCount = 0;
			}
			else
			{
				m_Combo.ComboCount++;
			}
		}
		StartCoroutine(PlayRankFx(go.transform, eRank));
	}

	private IEnumerator PlayRankFx(Transform t, BeatResultRank eRank)
	{
		RhythmRankFx fx = GetRanks(eRank);
		fx.PlayInPostion(t.position);
		// The effect stays out for its own Duration and then returns to its rank pool.
		yield return new WaitForSeconds(fx.Duration);
		fx.Stop();
		ReleaseRanks(fx);
	}

	private void OnOperator(TimeLineElement tle)
	{
		// Timeline parameter 0 carries the operator to spawn.
		COsuOperator cOsuOperator = (COsuOperator)tle.GetParamByIndex(0);
		if (cOsuOperator != null)
		{
			GameObject gameObject = GetOperator(cOsuOperator);
			if ((Object)gameObject != (Object)null)
			{
				COsuOpBaseMono component = gameObject.GetComponent<COsuOpBaseMono>();
				component.Operator = cOsuOperator;
				component.m_MatchAni = this;
				cOsuOperator.InitGameObject(gameObject);
				// The offset is how far ahead of the current match time the note is due; an
				// element at 12.5 with the match at 11.0 gives 1.5.
				component.ReInitOsuOp(m_Match.HasGuide, tle.m_Time - Match.CurrentTime);
			}
		}
	}

	private void OnStartCountDown(TimeLineElement tle)
	{
		MatchCountDown matchCountDown = (MatchCountDown)tle.GetParamByIndex(0);
		if (matchCountDown == MatchCountDown.Ready)
		{
			m_ReadyAni.gameObject.SetActive(true);
			m_ReadyAni.Play();
		}
		else if (matchCountDown == MatchCountDown.Go)
		{
			m_ReadyAni.gameObject.SetActive(false);
			m_GoAni.gameObject.SetActive(true);
			m_GoAni.Play();
			// The camera focuses only when the Go step is reached, and FocusCamera does so only
			// for a dancer.
			FocusCamera();
		}
	}

	public void PlayAllCombo(int nPos)
	{
		if (nPos >= 0 && nPos < m_AllCombos.Length)
		{
			m_AllCombos[nPos].SendEvent("PlayAllCombo");
		}
	}

	private void OnOsuRoundEnd(TimeLineElement tle)
	{
		if ((Object)CSceneBehaviour.Current != (Object)null)
		{
			CSceneBehaviour.Current.CameraNoFocus();
		}
		// A full combo needs every operator of the round in the combo and at least one of them; 12
		// of 12 counts, while 0 of 0 and 11 of 12 do not. AllComboCombo counts consecutive
		// full-combo rounds.
		bool flag = m_result.LatestRoundComboCount.Value == m_result.LatestRoundOperatorCount.Value && m_result.LatestRoundComboCount.Value != 0;
		if (flag)
		{
			m_result.AllComboCombo.Value++;
		}
		else
		{
			m_result.AllComboCombo.Value = 0;
		}
		// The third argument is 1 for a full-combo round and 2 otherwise.
		m_Match.HandleRoundMark(mRoundIndex, m_result.LatestRoundMark.Value, flag ? 1 : 2, m_result.LatestRoundRank);
		if (flag)
		{
			PlayAllCombo(RoomData.Me.RolePos);
		}
	}

	private void OnOsuRoundBegin(TimeLineElement tle)
	{
		mRoundIndex++;
		FocusCamera();
	}

	private void OnOsuRoundBeginCount(TimeLineElement tle)
	{
		if ((Object)m_RoundBeginCount != (Object)null)
		{
			// Shows mRoundIndex + 1, which is the value OnOsuRoundBegin moves the index to.
			m_RoundBeginCount.ReBeginRoundCount(mRoundIndex + 1, false);
		}
		m_result.StartNewRound();
	}

	private void FocusCamera()
	{
		if (m_bIsDancer && (Object)CSceneBehaviour.Current != (Object)null)
		{
			CSceneBehaviour.Current.CameraInFocus(NewPlayer.MainPlayer.transform);
		}
	}

	private void OnShowTimeBegin(TimeLineElement tle)
	{
		if ((Object)m_ShowTimeFx != (Object)null)
		{
			m_ShowTimeFx.Play();
		}
		CSceneBehaviour.Current.SendMessage("OnBeginShowTime");
	}

	private void OnShowTimeEnd(TimeLineElement tle)
	{
		CSceneBehaviour.Current.SendMessage("OnEndShowTime");
	}

	private void OnStartDance(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			NewPlayer roomPlayerByPos = RoomData.GetRoomPlayerByPos(i);
			if ((Object)roomPlayerByPos != (Object)null)
			{
				// DontRequireReceiver lets players without a handler for this message ignore it.
				roomPlayerByPos.gameObject.SendMessage("OnStartDance", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void OnPrepareDance(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			NewPlayer roomPlayerByPos = RoomData.GetRoomPlayerByPos(i);
			if ((Object)roomPlayerByPos != (Object)null)
			{
				roomPlayerByPos.gameObject.SendMessage("OnPrepareDance", null, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void OnPlayAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			NewPlayer roomPlayerByPos = RoomData.GetRoomPlayerByPos(i);
			if ((Object)roomPlayerByPos != (Object)null)
			{
				roomPlayerByPos.gameObject.SendMessage("OnPlayAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void OnBlendAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			NewPlayer roomPlayerByPos = RoomData.GetRoomPlayerByPos(i);
			if ((Object)roomPlayerByPos != (Object)null)
			{
				roomPlayerByPos.gameObject.SendMessage("OnBlendAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void OnRemoveAnimation(TimeLineElement tle)
	{
		for (int i = 0; i < 4; i++)
		{
			NewPlayer roomPlayerByPos = RoomData.GetRoomPlayerByPos(i);
			if ((Object)roomPlayerByPos != (Object)null)
			{
				roomPlayerByPos.gameObject.SendMessage("OnRemoveAnimation", tle, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void OnMatchEnd(TimeLineElement tle)
	{
		if ((Object)CSceneBehaviour.Current != (Object)null)
		{
			CSceneBehaviour.Current.CameraNoFocus();
		}
	}

	private void OnMatchPrepare(bool isDancer)
	{
		// Only a dancer gets camera focus and pre-built slide objects; spectators return here.
		m_bIsDancer = isDancer;
		if (!isDancer)
		{
			return;
		}
		foreach (COsuOperator operatorList in m_Match.OsuStageInfo.OperatorList)
		{
			if (operatorList.OpType == EOSU_OPERATOR_TYPE.EOSU_OPERATOR_TYPE_SLIDE)
			{
				COsuOperatorSlide cOsuOperatorSlide = operatorList as COsuOperatorSlide;
				if (cOsuOperatorSlide != null)
				{
					GameObject gameObject = (GameObject)Object.Instantiate(m_Slide);
					gameObject.transform.parent = m_OpParent;
					// The name "3" routes these objects to the hide branch of ReleaseOperator.
					gameObject.name = 3.ToString();
					cOsuOperatorSlide.PrepareGameObject(gameObject);
				}
			}
		}
	}

	private void OnDestroy()
	{
		for (int i = 0; i < 4; i++)
		{
			if ((Object)m_AllCombos[i] != (Object)null)
			{
				Object.Destroy(m_AllCombos[i].gameObject);
			}
		}
	}
}
