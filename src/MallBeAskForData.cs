/*
 * Holds a lazily created single instance with a FIFO queue of game messages. AddData enqueues a
 * message unless that same message is already queued, and GetData dequeues the oldest one or
 * returns null when the queue is empty. Only instance creation is guarded by the double-checked
 * lock on padlock; the queue operations take no lock.
 */
using System.Collections;
using System.Collections.Generic;

public sealed class MallBeAskForData
{
    Queue<GameMsgBase> m_queueMsg = new Queue<GameMsgBase>();
    #region singleton
    private MallBeAskForData(){}

    private static MallBeAskForData instance = null;
    private static readonly object padlock = new object();

    public static MallBeAskForData Instance
    {
        get
        {
            if (instance == null)
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new MallBeAskForData();
                    }
                }
            }
            return instance;
        }
    }
    #endregion
    public bool IsEmpty()
    {
        return 0 == m_queueMsg.Count;
    }
    public void AddData(GameMsgBase msg)
    {
        // Queue.Contains scans the whole queue with Equals, so a duplicate is only logged and not
        // queued again.
        if (!m_queueMsg.Contains(msg))
		{
            m_queueMsg.Enqueue(msg);
        }
        else
        {
			//重复添加
            UnityEngine.Debug.LogWarning("AddData(): msg has existed.[" + msg.ToString() + "]");
        }
    }
    //if empty return null
    public GameMsgBase GetData()
    {
        if (IsEmpty())
        {
            return null;
        }
        return m_queueMsg.Dequeue();
    }
}
