/*
 * Shows the user ID saved in PlayerPrefs under "UserID" and hides its whole object when none is
 * stored. Awake runs this check once, and UpdateUserID can be called again later through the
 * static instance.
 */
using UnityEngine;

public class MainLayerUserID : MonoBehaviour {
	
	public UILabel _LabelUserID;
	
	private static MainLayerUserID _instance;
	
	public static MainLayerUserID instance{
				get
				{
						return _instance;
				}
		}
	
	void Awake(){
		_instance = this;
		
		UpdateUserID();
	}
	
	public void UpdateUserID()
	{
		string userID = PlayerPrefs.GetString("UserID");
		if(string.IsNullOrEmpty(userID))
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);
			_LabelUserID.text = userID;
			_LabelUserID.enabled = true;
		}
	}
}
