/*
 * Keeps a per-player table of genes keyed by gene ID. SerializeGene fills it in bulk from a
 * network buffer, and server add, delete and reset messages registered in Awake keep it in sync.
 * Each message is ignored unless its role ID matches the owning player. Adds and deletes also
 * attach or remove the matching effect part on that player. Update counts down nParam2 of type 1
 * genes as time passes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerGene : NetMonoBehaviour
{
    /// <summary>
    /// Cached on first use of OwnerPlayer from the NewPlayer component on the same object.
    /// </summary>
    private NewPlayer m_OwnerPlayer;
    public NewPlayer OwnerPlayer
    {
        get 
        {
            if (null == m_OwnerPlayer)
            {
                m_OwnerPlayer = gameObject.GetComponent<NewPlayer>();
            }
            return m_OwnerPlayer; 
        }
    }

    private Dictionary<ushort, GeneData> m_AllGene = new Dictionary<ushort, GeneData>();
    public Dictionary<ushort, GeneData> AllGene
    {
        get { return m_AllGene; }
    }
	/// <summary>
	/// Seconds gathered since the last countdown step; always below 5 after a step.
	/// </summary>
	private float m_fElapseTime;
    
    // Use this for initialization
    void Awake()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.GameMsg_S2C_AddGene, OnAddGene);
        NetObserver.AddNetMsgProcessor(GameMsgType.GameMsg_S2C_DelGene, OnDelGene);
        NetObserver.AddNetMsgProcessor(GameMsgType.GameMsg_S2C_ResetGene, OnResetGene);

    }

    // Update is called once per frame
    void Update()
	{
		m_fElapseTime += Time.deltaTime;
        // Time is consumed in whole 5-second steps: at 12.3 s, nRelsTime is 2, nParam2 drops by
        // 10, and 2.3 s is kept for the next frame.
        int nRelsTime = (int)(m_fElapseTime / 5f);
		if (nRelsTime > 0)
		{
			int ntime = 5 * nRelsTime;
			m_fElapseTime -= ntime;
			foreach (KeyValuePair<ushort, GeneData> pair in m_AllGene)
			{
				// Only type 1 genes count down; other types keep their nParam2.
				if (pair.Value.nType == 1)
				{
					pair.Value.nParam2 -= ntime;
				}
			}
		}
        

    }

    public void SerializeGene( NetReadBuffer DataIn )
    {
        ushort nCount = DataIn.GetUShort();
        if( nCount > 0 )
        {
            // Every record is decoded even if AddGene rejects it as a duplicate, so the buffer
            // stays aligned for whatever is read next.
            for (int i = 0; i < nCount; ++i)
            {
                GeneData geneData = new GeneData();
                geneData.doDecode(DataIn);
                AddGene(geneData);
            }
        }

    }

    /// <summary>
    /// Returns null when the ID is not in the table.
    /// </summary>
    public GeneData GetGene(ushort geneID)
    {
        if(m_AllGene.ContainsKey(geneID))
        {
            return m_AllGene[geneID];
        }
        return null;
    }

    private void OnAddGene(GameMsgBase msg)
    {
        GameMsg_S2C_AddGene msgAddGene = (GameMsg_S2C_AddGene)msg;
        if (msgAddGene.m_nRoleID == OwnerPlayer.RoleAttr.RoleID)
        {
            // The effect part is attached only when the gene is newly added, so a repeated add
            // message does not attach it twice.
            if (AddGene(msgAddGene.m_GeneData))
            {
                OwnerPlayer.AddEffectPartSync(msgAddGene.m_GeneData.nGeneID, msgAddGene.m_GeneData.nParam1, msgAddGene.m_GeneData.nParam2, false);
            }
        }
    }

    private void OnDelGene(GameMsgBase msg)
    {

        GameMsg_S2C_DelGene msgDelGene = (GameMsg_S2C_DelGene)msg;
        if (msgDelGene.m_nRoleID == OwnerPlayer.RoleAttr.RoleID)
        {
            // The effect part is removed only if the gene was present.
            if (DelGene(msgDelGene.m_nGeneID))
            {
                OwnerPlayer.RemoveEffectPartSync(msgDelGene.m_nGeneID, false);
            }
        }
    
        
    }

    private void OnResetGene(GameMsgBase msg)
    {
        GameMsg_S2C_ResetGene msgResetGene = (GameMsg_S2C_ResetGene)msg;
        if (msgResetGene.m_nRoleID == OwnerPlayer.RoleAttr.RoleID)
        {
            // Only nParam2 is overwritten; no effect part is touched, and unknown IDs are ignored.
            ResetGene(msgResetGene.m_nGeneID, msgResetGene.m_nParam2);
        }
    }

    private bool AddGene(GeneData geneData)
    {
        // Null data and IDs already in the table are rejected; the first record for an ID wins.
        if (null != geneData && !m_AllGene.ContainsKey(geneData.nGeneID))
        {
            m_AllGene.Add(geneData.nGeneID, geneData);
            return true;
        }
        return false;
    }

    private bool DelGene(ushort geneID)
    {
        if(m_AllGene.ContainsKey(geneID))
        {
            m_AllGene.Remove(geneID);
            return true;
        }
        return false;
    }

    private bool ResetGene(ushort geneID, int param2)
    {
        if (m_AllGene.ContainsKey(geneID))
        {
            m_AllGene[geneID].nParam2 = param2;
            return true;
        }
        return false;
    }
}
