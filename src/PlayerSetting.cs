/*
 * Keeps client preferences in a lazily created singleton that mirrors PlayerSetting.ini from the
 * directory in GlobalValue.s_ConfDir. The first read or write of any static property loads the
 * file and converts each entry into a field. Getters then return that field. Setters update the
 * field and write the new value into the ini object under the same section and key the loader
 * reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerSetting
{
    /// <summary>
    /// Created on first use of the playersetting property.
    /// </summary>
    private static PlayerSetting s_PlayerSetting = null;

    private bool m_bRemeberPwd;
    private bool m_bFixedCamera;
    private bool m_bEmptyScene;
    private bool m_bMoneyFirst;
    private bool m_bUseVSync;
    private bool m_bMusicGuide;
    /// <summary>
    /// Read once at load with 2 passed as the third argument. Nothing in this class assigns it
    /// afterwards, and its property has no setter.
    /// </summary>
    private int m_nRhythmAdjustRound;
    private int m_nClothEffectLevel;
    private bool m_bChangeModeGuide;
    private bool m_ShowWorldMapSpecialEffect;

    /// <summary>
    /// Getter and setter both go through the lazy singleton, so the first call to either loads the
    /// whole file.
    /// </summary>
    public static bool RemeberPwd
    {
        get
        {
            return playersetting.m_bRemeberPwd;
        }
        set
        {
            // Each setter returns early when the value is unchanged, so SetInt runs only on a real
            // change.
            if (playersetting.m_bRemeberPwd == value)
            {
                return;
            }
            playersetting.m_bRemeberPwd = value;
            // Booleans are stored as 1 for true and 0 for false.
            int number = (!value) ? 0 : 1;
            // The comparison above goes through playersetting, which creates s_PlayerSetting if
            // needed, so this direct s_PlayerSetting access never sees null.
            PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("Login", "RemeberPwd", number);
        }
    }

    public static bool FixedCamera
    {
        get
        {
            return playersetting.m_bFixedCamera;
        }
        set
        {
            if (playersetting.m_bFixedCamera == value)
            {
                return;
            }
            playersetting.m_bFixedCamera = value;
            int number = (!value) ? 0 : 1;
            // Stored under key FixCamera, the same key the loader reads, so the value round-trips.
            PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("StageScene", "FixCamera", number);
        }
    }

    public static bool EmptyScene
    {
        get
        {
            return playersetting.m_bEmptyScene;
        }
        set
        {
            if (playersetting.m_bEmptyScene == value)
            {
                return;
            }
            playersetting.m_bEmptyScene = value;
            int number = (!value) ? 0 : 1;
            PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("StageScene", "EmptyScene", number);
        }
    }

    public static bool MoneyFirst
    {
        get
        {
            return playersetting.m_bMoneyFirst;
        }
        set
        {
            if (playersetting.m_bMoneyFirst == value)
            {
                return;
            }
            playersetting.m_bMoneyFirst = value;
            int number = (!value) ? 0 : 1;
            PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("Mall", "MoneyFirst", number);
        }
    }

    public static bool UseVSync
    {
        get
        {
            return playersetting.m_bUseVSync;
        }
        set
        {
            if (playersetting.m_bUseVSync == value)
            {
                return;
            }
            playersetting.m_bUseVSync = value;
            int number = (!value) ? 0 : 1;
            PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("VSync", "UseVSync", number);
        }
    }

    public static bool MusicGuide
    {
        get
        {
            return playersetting.m_bMusicGuide;
        }
        set
        {
            if (playersetting.m_bMusicGuide == value)
            {
                return;
            }
            playersetting.m_bMusicGuide = value;
            int number = (!value) ? 0 : 1;
            PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("NewGuide", "MusicGuide", number);
        }
    }

    /// <summary>
    /// Read-only: exposes the adjust-round value loaded on first access.
    /// </summary>
    public static int RhythmMode_AdjustRound
    {
        get
        {
            return playersetting.m_nRhythmAdjustRound;
        }
    }

    public static int ClothEffectLevel
    {
        get
        {
            return playersetting.m_nClothEffectLevel;
        }
        set
        {
            if (playersetting.m_nClothEffectLevel != value)
            {
                playersetting.m_nClothEffectLevel = value;
                // Unlike the flags, the level is written as the raw int value.
                PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("ClothEffectLevel", "EffectLevel", value);
            }
        }
    }

    public static bool ChangeModeGuide
    {
        get
        {
            return playersetting.m_bChangeModeGuide;
        }
        set
        {
            if (playersetting.m_bChangeModeGuide != value)
            {
                playersetting.m_bChangeModeGuide = value;
                int number = (!value) ? 0 : 1;
                PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("NewGuide", "ChangeModeGuide", number);
            }
        }
    }

    /// <summary>
    /// The four LBS visibility flags below follow the same pattern, each under its own key in the
    /// LBS section.
    /// </summary>
    public static bool ShowFriends
    {
        get
        {
            return playersetting.m_ShowFriends;
        }
        set
        {
            if (playersetting.m_ShowFriends != value)
            {
                playersetting.m_ShowFriends = value;
                int number = (!value) ? 0 : 1;
                PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowFriends", number);
            }
        }
    }

    public static bool ShowStrangers
    {
        get
        {
            return playersetting.m_ShowStrangers;
        }
        set
        {
            if (playersetting.m_ShowStrangers != value)
            {
                playersetting.m_ShowStrangers = value;
                int number = (!value) ? 0 : 1;
                PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowStrangers", number);
            }
        }
    }

    public static bool ShowMen
    {
        get
        {
            return playersetting.m_ShowMen;
        }
        set
        {
            if (playersetting.m_ShowMen != value)
            {
                playersetting.m_ShowMen = value;
                int number = (!value) ? 0 : 1;
                PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowMen", number);
            }
        }
    }

    public static bool ShowWomen
    {
        get
        {
            return playersetting.m_ShowWomen;
        }
        set
        {
            if (playersetting.m_ShowWomen != value)
            {
                playersetting.m_ShowWomen = value;
                int number = (!value) ? 0 : 1;
                PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("LBS", "ShowWomen", number);
            }
        }
    }

    public static bool ShowWorldMapSpecialEffect
    {
        get
        {
            return playersetting.m_ShowWorldMapSpecialEffect;
        }
        set
        {
            if (playersetting.m_ShowWorldMapSpecialEffect != value)
            {
                playersetting.m_ShowWorldMapSpecialEffect = value;
                int number = (!value) ? 0 : 1;
                PlayerSetting.s_PlayerSetting.m_PlayerData.SetInt("WorldMap", "SpecialEffect", number);
            }
        }
    }

    public static Dictionary<byte, int> m_SomePlayerSetting = new Dictionary<byte, int>();

    private XQIni m_PlayerData = new XQIni();

    /// <summary>
    /// These true initializers are overwritten by the loader with GetInt(..., 0) != 0, so the
    /// initial true never reaches a caller.
    /// </summary>
    private bool m_ShowFriends = true;

    private bool m_ShowStrangers = true;

    private bool m_ShowMen = true;

    private bool m_ShowWomen = true;

    /// <summary>
    /// Builds the instance on first access by loading the ini and then reading every setting into
    /// its field. Later accesses return the same instance, so changes made to the file after that
    /// are not seen.
    /// </summary>
    private static PlayerSetting playersetting
    {
        get
        {
            if (PlayerSetting.s_PlayerSetting == null)
            {
                PlayerSetting.s_PlayerSetting = new PlayerSetting();
                PlayerSetting.s_PlayerSetting.m_PlayerData.LoadIni(GlobalValue.s_ConfDir + "PlayerSetting.ini", false, false);
                // Flags are read as ints, and any nonzero value counts as true: a stored 2 reads
                // as true, and writing it back through a setter stores 1.
                PlayerSetting.s_PlayerSetting.m_bRemeberPwd = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("Login", "RemeberPwd", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_bFixedCamera = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("StageScene", "FixCamera", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_bEmptyScene = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("StageScene", "EmptyScene", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_bMoneyFirst = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("Mall", "MoneyFirst", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_bUseVSync = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("VSync", "UseVSync", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_bMusicGuide = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("NewGuide", "MusicGuide", 0) != 0);
                // Unlike the flags, the adjust-round value is kept as a plain int.
                PlayerSetting.s_PlayerSetting.m_nRhythmAdjustRound = PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("RhythmMode", "AdjustRound", 2);
                // The effect level is read with 100 as the third argument and kept as an int
                // without range checks.
                PlayerSetting.s_PlayerSetting.m_nClothEffectLevel = PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("ClothEffectLevel", "EffectLevel", 100);
                PlayerSetting.s_PlayerSetting.m_bChangeModeGuide = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("NewGuide", "ChangeModeGuide", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_ShowFriends = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowFriends", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_ShowStrangers = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowStrangers", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_ShowMen = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowMen", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_ShowWomen = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("LBS", "ShowWomen", 0) != 0);
                PlayerSetting.s_PlayerSetting.m_ShowWorldMapSpecialEffect = (PlayerSetting.s_PlayerSetting.m_PlayerData.GetInt("WorldMap", "SpecialEffect", 0) != 0);
            }
            return PlayerSetting.s_PlayerSetting;
        }
    }
}
