/*
 * Loads the amusement scene and pose tables from one binary stream and serves lookups on them.
 * LoadAmusementDataInfo reads a block of scenes, then a block of poses, each as a ushort count
 * followed by records that parse themselves. Poses are then sorted by ID, while scenes keep file
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AmusementSceneData
{
    public int m_SceneID;
    public string m_IconName = string.Empty;
    public string m_UnityName = string.Empty;
    public string m_SceneName = string.Empty;
    /// <summary>
    /// Record layout is an int ID, then three strings, each preceded by its ushort byte length;
    /// AmusementPoseData.Load reads the same layout.
    /// </summary>
    public bool Load(ref XQFileStream file)
    {
        file.ReadInt(ref this.m_SceneID);
        ushort len = 0;
        file.ReadUShort(ref len);
        file.ReadString(ref this.m_IconName, (int)len);
        file.ReadUShort(ref len);
        file.ReadString(ref this.m_UnityName, (int)len);
        file.ReadUShort(ref len);
        file.ReadString(ref this.m_SceneName, (int)len);
        return true;
    }
}

public class AmusementPoseData
{
    public int m_PoseID;
    public string m_PoseName = string.Empty;
    public string m_BoyAniName = string.Empty;
    public string m_GirlAniName = string.Empty;
    public bool Load(ref XQFileStream file)
    {
        file.ReadInt(ref this.m_PoseID);
        ushort len = 0;
        file.ReadUShort(ref len);
        file.ReadString(ref this.m_PoseName, (int)len);
        file.ReadUShort(ref len);
        file.ReadString(ref this.m_BoyAniName, (int)len);
        file.ReadUShort(ref len);
        file.ReadString(ref this.m_GirlAniName, (int)len);
        return true;
    }
}

public class AmusementDataInfoMgr
{
    private List<AmusementSceneData> m_SceneList = new List<AmusementSceneData>();

    private List<AmusementPoseData> m_PoseList = new List<AmusementPoseData>();

    public bool LoadAmusementDataInfo(XQFileStream file)
    {
        // On a null or closed file both lists are left untouched, so earlier data stays in place.
        if (file == null || !file.IsOpen())
        {
            return false;
        }
        ushort SceneCount = 0;
        file.ReadUShort(ref SceneCount);
        this.m_SceneList.Clear();
        for (int i = 0; i < (int)SceneCount; i++)
        {
            AmusementSceneData data = new AmusementSceneData();
            data.Load(ref file);
            this.m_SceneList.Add(data);
        }
        ushort PoseCount = 0;
        file.ReadUShort(ref PoseCount);
        this.m_PoseList.Clear();
        for (int i = 0; i < (int)PoseCount; i++)
        {
            AmusementPoseData data2 = new AmusementPoseData();
            data2.Load(ref file);
            this.m_PoseList.Add(data2);
        }
        // After sorting, pose indices follow ascending ID: poses read with IDs 30, 10, 20 end up
        // at indices 0, 1, 2 as 10, 20, 30.
        this.m_PoseList.Sort(new Comparison<AmusementPoseData>(this.SortPose));
        file.Close();
        return true;
    }

    public List<AmusementSceneData> GetAllAmusementSceneList()
    {
        return this.m_SceneList;
    }

    /// <summary>
    /// Linear scan that returns the first scene with a matching ID in file order, or null if none
    /// matches.
    /// </summary>
    public AmusementSceneData GetAmusementSceneByID(int id)
    {
        AmusementSceneData result = null;
        foreach (AmusementSceneData current in this.m_SceneList)
        {
            if (current.m_SceneID == id)
            {
                result = current;
                break;
            }
        }
        return result;
    }

    public int GetAmusementPoseTotalCount()
    {
        return this.m_PoseList.Count;
    }

    /// <summary>
    /// Returns null for a negative or too-large index instead of throwing; valid indices run from 0
    /// to GetAmusementPoseTotalCount() minus 1.
    /// </summary>
    public AmusementPoseData GetAmusementPoseByIndex(int index)
    {
        AmusementPoseData result = null;
        if (index >= 0 && index < this.m_PoseList.Count && this.m_PoseList[index] != null)
        {
            result = this.m_PoseList[index];
        }
        return result;
    }

    public AmusementPoseData GetAmusementPoseByID(int id)
    {
        AmusementPoseData result = null;
        foreach (AmusementPoseData current in this.m_PoseList)
        {
            if (current.m_PoseID == id)
            {
                result = current;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Orders poses by ascending ID by returning the difference of the two IDs.
    /// </summary>
    private int SortPose(AmusementPoseData x, AmusementPoseData y)
    {
        return x.m_PoseID - y.m_PoseID;
    }
}
