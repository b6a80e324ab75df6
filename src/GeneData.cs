/*
 * Holds one gene record and fills it from a network buffer, reading ID, type, two ints and a
 * prefixed string in that order.
 */
using UnityEngine;
public class GeneData
{
    public ushort nGeneID;
    public byte nType;
    public int nParam1;
    public int nParam2;
    public string strCmdParam = string.Empty;

    public GeneData()
    {

    }
   
    public void doDecode(NetReadBuffer DataIn)
    {
        nGeneID = DataIn.GetUShort();
        nType = DataIn.GetByte();
        nParam1 = DataIn.GetInt();
        nParam2 = DataIn.GetInt();
        strCmdParam = DataIn.GetPerfixString();
    }

}
