/*
 * Declares the encode/decode contract for network messages and their processor delegate.
 */
using UnityEngine;

//网络消息的编码和解码接口
public interface INetWorkMessage
{
    bool decodeMessage(NetReadBuffer DataIn);
    bool encodeMessage(NetWriteBuffer DataOut);
}

public delegate void NetMsgProcessor(GameMsgBase Msg);
