/*
 * Bridges calls into Java: a lazily created singleton fetches the current activity from
 * UnityPlayer, and the static Call overloads invoke a Java method on it by name. Off Android, or
 * if no activity was found, the calls only log and the generic forms return default(ReturnType).
 */
using UnityEngine;

public class AndroidHandle
{
	private AndroidJavaClass _AndroidClass = null;
	private AndroidJavaObject _AndroidObj = null;
	
	private static AndroidHandle _instance;
	public static AndroidHandle instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new AndroidHandle();
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// The activity is looked up once, on first access to instance. On other platforms both fields
	/// stay null.
	/// </summary>
	private AndroidHandle()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			_AndroidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			GUILog.instance.Log("_AndroidClass = "+_AndroidClass);
			_AndroidObj = _AndroidClass.GetStatic<AndroidJavaObject>("currentActivity");
			GUILog.instance.Log("_AndroidObj = "+_AndroidObj);
		}
	}
	
	public AndroidJavaObject obj
	{
		get
		{
			return _AndroidObj;
		}
	}
	
	public static void Call(string callMethod)
	{
		GUILog.instance.Log("Call:"+callMethod);
		// The platform test comes first, so off Android the short-circuit never touches instance
		// and no AndroidHandle is created.
		if (Application.platform == RuntimePlatform.Android && instance.obj != null )
		{
			instance.obj.Call(callMethod);
		}
	}


	public static void Call(string callMethod, params object[] args)
	{
		GUILog.instance.Log("Call:"+callMethod);
		if (Application.platform == RuntimePlatform.Android && instance.obj != null )
		{
			instance.obj.Call(callMethod, args);
		}
	}


	public static ReturnType Call<ReturnType>(string callMethod)
	{
		GUILog.instance.Log("Call:"+callMethod);
		if (Application.platform == RuntimePlatform.Android && instance.obj != null)
		{
			return instance.obj.Call<ReturnType>(callMethod);
		}
		// This gives null for reference types and zero or false for value types; for example,
		// Call<int> in the editor returns 0.
		return default(ReturnType);
	}
	
	public static ReturnType Call<ReturnType>(string callMethod, params object[] args)
	{
		Debug.Log("Call:"+callMethod);
		if (Application.platform == RuntimePlatform.Android && instance.obj != null)
		{
			return instance.obj.Call<ReturnType>(callMethod, args);
		}
		return default(ReturnType);
	}
}
