/*
 * Stores a festival time read as an integer from the network, and formats a count of seconds as
 * days and hours, or as hours and minutes when under a day.
 */
using UnityEngine;

public class FestivalData
{
	public static float m_XmasActivityTime = 0f;
	
	public static void SerializeFesticalData( NetReadBuffer DataIn )
	{
		m_XmasActivityTime = DataIn.GetInt();
	}
	
	public static void ClearFestivalDataCache()
	{
		m_XmasActivityTime = 0f;
	}

    public static string GetTimeStr( int time )
    {
        string str = string.Empty;

        // Example: 93,900 seconds is 1 day, 2 hours and 5 minutes, shown as days and hours; below
        // 86,400 seconds, hours and minutes are shown.
        int day = time / ( 60 * 60 * 24 );
        int hour =  (time % ( 60 * 60 * 24 )) / (60 * 60);
        int minute = (time % (60*60)) / 60;
        
        if ( day > 0 )
        {
            str =  day.ToString() + SystemTips.GetTipsContent( "ItemBag_Day" ) + hour.ToString() + SystemTips.GetTipsContent( "ItemBag_Hour" );
        }
        else if ( hour >= 0 )
        {
            str = hour.ToString() + SystemTips.GetTipsContent( "ItemBag_Hour" ) + minute.ToString() + SystemTips.GetTipsContent( "ItemBag_Minute" );
        }
            

        return str;
    }
}
