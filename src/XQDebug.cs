/*
 * Writes timestamped log lines to one file. InitLogFile must run first, because HandleLog drops
 * messages while no writer is open; errors and exceptions also get their stack trace.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Copies every engine log message to the log file opened by InitLogFile.
/// </summary>
public class XQDebug
{
    private static StreamWriter s_LogWriter = null;

    public static void InitLogFile(string strPath)
    {
        // false truncates any earlier log at this path rather than appending to it.
        s_LogWriter = new StreamWriter(strPath, false);
        // Each line reaches the file as soon as it is written.
        s_LogWriter.AutoFlush = true;
    }

    public static void HandleLog(string logString, string stackTrace, LogType type)
    {
        if (s_LogWriter != null)
        {
            s_LogWriter.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " [" + type + "] " + logString);
            if (type == LogType.Error || type == LogType.Exception)
            {
                s_LogWriter.WriteLine(stackTrace);
            }
        }
    }
}
