/*
 * Sets up the game at startup. Awake stores the serialized font in GlobalValue.s_UIFont and passes
 * the font material's texture to a Java bitmap class over JNI. Start can then redirect Unity log
 * output to a file, keeping only one backup of the previous log.
 */
using System;
using System.IO;
using UnityEngine;

public class GameStart : MonoBehaviour
{
    [SerializeField]
    private UIFont              m_UIFont;
    
    [SerializeField]
    private Material            m_FontMaterial;
    
    private string              m_strPoster = "splash";
	
	private void Awake()
	{
		// do all the ui font.
		GlobalValue.s_UIFont = m_UIFont;
		// InitFontData reads GlobalValue.s_UIFont, so the assignment above must come first.
		InitFontData();
	}

	private void Start()
    {
        if (SystemSetting.IsLogFile())
        { RedirectionLog(); }
        
        Debug.Log("----- Enter Game -----");
    }

    private void RedirectionLog()
    {
        if (!Directory.Exists(GlobalValue.s_LogDir))
        { Directory.CreateDirectory(GlobalValue.s_LogDir); }
        // Only one backup is kept: an existing DebugLog.txt becomes DebugLog_1.txt, replacing any
        // older backup.
        string curLog = GlobalValue.s_LogDir + "DebugLog.txt";
        if (File.Exists(curLog))
        {
            string backLog = GlobalValue.s_LogDir + "DebugLog_1.txt";
            if (File.Exists(backLog))
            { File.Delete(backLog); }
            
            File.Move(curLog, backLog);
            File.Delete(curLog);
        }
        XQDebug.InitLogFile(curLog);
        // The callback is registered only after InitLogFile has run, so every message reaching
        // XQDebug.HandleLog comes after the file is set up.
        Application.RegisterLogCallback(XQDebug.HandleLog);
    }

	private void InitFontData()
	{
		GlobalValue.s_UIFont.CreateDynamicFont(m_FontMaterial);

		// find type for the bitmap.
		IntPtr tempClazz = AndroidJNI.FindClass("com/ixlefen/font/IxlefenBitmap");
		// A JNI local reference is valid only for the current native frame, so it is promoted to a
		// global reference before being stored in a static field, and the local one is then freed.
		GlobalValue.s_DBitmapClazz = AndroidJNI.NewGlobalRef(tempClazz);
		AndroidJNI.DeleteLocalRef(tempClazz);
		
		if (GlobalValue.s_DBitmapClazz == IntPtr.Zero)
		{
			Debug.LogError("Init font method failed");
		}
		// prepare for the init method.
		Texture2D fontTexture2D = (Texture2D)m_FontMaterial.mainTexture;
		// The descriptor names a static void method taking a boolean, a String and four ints,
		// matching the six jvalue slots filled below in that order.
		IntPtr initMethodID = AndroidJNI.GetStaticMethodID(GlobalValue.s_DBitmapClazz,
		                                                   "initBitmap",
		                                                   "(ZLjava/lang/String;IIII)V");
		jvalue[] args = new jvalue[6];
		args[0] = new jvalue();
		args[0].z = true;// is java font.
		args[1] = new jvalue();
		args[1].l = AndroidJNI.NewStringUTF(GlobalFunc.GetCharsetType());// charset type : "GBK" or "Unicode"
		args[2] = new jvalue();
		args[2].i = fontTexture2D.GetNativeTextureID();
		args[3] = new jvalue();
		args[3].i = fontTexture2D.width;
		args[4] = new jvalue();
		args[4].i = fontTexture2D.height;
		args[5] = new jvalue();
		args[5].i = GlobalValue.s_UIFont.dynamicFontSize;
		AndroidJNI.CallStaticVoidMethod(GlobalValue.s_DBitmapClazz,
		                                initMethodID,
		                                args);
		// The Java string made for args[1] is a local reference created here, so it is freed once
		// the call returns.
		AndroidJNI.DeleteLocalRef(args[1].l);
	}
}
