/*
 * Holds a static cache of puzzle state taken from the server sync message. SerializePuzzleData
 * fills the cache and marks it open, ClearPuzzleCache resets it, and the two lookups find puzzles
 * by ID.
 */
using System.Collections.Generic;

public class PuzzleData
{
    public static bool m_PuzzleOpen = false;

    public static string m_HelpTitle = string.Empty;

    public static string m_HelpContent = string.Empty;

    public static List<PuzzleInfo> m_PuzzleList = new List<PuzzleInfo>();

    public static void SerializePuzzleData(GameMsg_S2C_SyncPuzzleData msg)
    {
        m_PuzzleOpen = true;
        m_HelpTitle = msg.m_HelpTitle;
        m_HelpContent = msg.m_HelpContent;
        // Keeps the message's list itself rather than a copy, so ClearPuzzleCache empties that
        // same list.
        m_PuzzleList = msg.m_PuzzleList;
    }

    public static void ClearPuzzleCache()
    {
        m_PuzzleOpen = false;
        m_HelpTitle = string.Empty;
        m_HelpContent = string.Empty;
        m_PuzzleList.Clear();
    }

    /// <summary>
    /// Scans the whole list, so the last match wins if IDs repeat; returns null when nothing
    /// matches.
    /// </summary>
    public static PuzzleInfo GetPuzzleInfoByID(int puzzleId)
    {
        PuzzleInfo info = null;
        foreach (PuzzleInfo item in m_PuzzleList)
        {
            if (item.m_PuzzleID == puzzleId)
            {
                info = item;
            }
        }
        return info;
    }

    /// <summary>
    /// Every entry with this ID is updated. The completion time is set even when the piece index is
    /// out of range, e.g. index 4 on a 4-piece puzzle changes only the time.
    /// </summary>
    public static void FillPuzzle(int puzzleId, int pieceIndex, int completeTime)
    {
        foreach (PuzzleInfo info in m_PuzzleList)
        {
            if (info.m_PuzzleID == puzzleId)
            {
                info.m_CompleteTime = completeTime;
                if ((pieceIndex >= 0) && (pieceIndex < info.m_PieceState.Count))
                {
                    info.m_PieceState[pieceIndex] = 1;
                }
            }
        }
    }
}
