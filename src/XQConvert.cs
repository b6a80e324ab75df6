/// <summary>
/// Stand-in for the project's text cipher, which is not reproduced here: text passes through
/// unchanged, so the remembered account file and chatdeny.txt hold plain text.
/// </summary>
public class XQConvert
{
    public static string Encrypt(string strText)
    {
        return strText;
    }

    public static string Decrypt(string strText)
    {
        return strText;
    }
}
