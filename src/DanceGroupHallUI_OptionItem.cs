/*
 * Holds a receiver object and method name, set in the inspector, that the option list calls
 * through SendMessage when this option is clicked.
 */
using UnityEngine;

public class DanceGroupHallUI_OptionItem : MonoBehaviour {
	[SerializeField]private GameObject m_EventReciver;
	[SerializeField]private string m_FuntionName;
    public GameObject EventReciver
    {
        get
        {
            return m_EventReciver;
        }
    }
    public string FuntionName
    {
        get
        {
            return m_FuntionName;
        }
    }
}
