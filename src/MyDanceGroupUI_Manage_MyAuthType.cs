/*
 * Holds one AuthorityType picked in the Inspector and exposes it read-only.
 */
using UnityEngine;

public class MyDanceGroupUI_Manage_MyAuthType : MonoBehaviour {

    [SerializeField]
    private AuthorityType m_AuthType;

    public AuthorityType AuthType {
        get {
            return this.m_AuthType;
        }
    }
	
	
}
