/// <summary>
/// Supplies the game, upload and download server endpoints as read-only static properties. The
/// first read of any of them creates the single instance, loads Servers.ini from the directory in
/// GlobalValue.s_ConfDir and reads all six values, each with a built-in value as the third
/// argument. Every later read returns the cached fields, so edits to the file after that point are
/// not picked up.
/// </summary>
public class ServerSetting
{
    private static ServerSetting s_ServerSetting = null;

    private string m_strServIP = string.Empty;

    private int m_nServPort;

    private string m_strUploadIp = string.Empty;

    private int m_nUploadPort;

    private string m_strDownloadIp = string.Empty;

    private int m_nDownloadPort;

    public static string ServerIP
    {
        get
        {
            return ServerSetting.serversetting.m_strServIP;
        }
    }

    public static int ServerPort
    {
        get
        {
            return ServerSetting.serversetting.m_nServPort;
        }
    }

    public static string UploadIP
    {
        get
        {
            return ServerSetting.serversetting.m_strUploadIp;
        }
    }

    public static int UploadPort
    {
        get
        {
            return ServerSetting.serversetting.m_nUploadPort;
        }
    }

    public static string DownloadIP
    {
        get
        {
            return ServerSetting.serversetting.m_strDownloadIp;
        }
    }

    public static int DownloadPort
    {
        get
        {
            return ServerSetting.serversetting.m_nDownloadPort;
        }
    }

    private XQIni m_ServerData = new XQIni();

    private static ServerSetting serversetting
    {
        get
        {
            if (ServerSetting.s_ServerSetting == null)
            {
                ServerSetting.s_ServerSetting = new ServerSetting();
                // Loaded once; all six reads below use this same ini object.
                ServerSetting.s_ServerSetting.m_ServerData.LoadIni(GlobalValue.s_ConfDir + "Servers.ini", false, false);
                ServerSetting.s_ServerSetting.m_strServIP = ServerSetting.s_ServerSetting.m_ServerData.GetString("Server", "ServerIp", "203.0.113.10");
                // Ports are read as ints and returned without range checks.
                ServerSetting.s_ServerSetting.m_nServPort = ServerSetting.s_ServerSetting.m_ServerData.GetInt("Server", "ServerPort", 7750);
                ServerSetting.s_ServerSetting.m_strUploadIp = ServerSetting.s_ServerSetting.m_ServerData.GetString("Upload", "UploadIp", "upload.gamehost.example");
                // Upload and download pass the same built-in port argument.
                ServerSetting.s_ServerSetting.m_nUploadPort = ServerSetting.s_ServerSetting.m_ServerData.GetInt("Upload", "UploadPort", 8887);
                ServerSetting.s_ServerSetting.m_strDownloadIp = ServerSetting.s_ServerSetting.m_ServerData.GetString("Download", "DownloadIp", "download.gamehost.example");
                ServerSetting.s_ServerSetting.m_nDownloadPort = ServerSetting.s_ServerSetting.m_ServerData.GetInt("Download", "DownloadPort", 8887);
            }
            return ServerSetting.s_ServerSetting;
        }
    }
}
