/*
 * Bridges to the Android activity. Buy and SendToast each fetch the current activity on first use
 * and then call its order or SendToast Java method. Off Android they do nothing, except that
 * SendToast logs to the console in the Windows editor.
 */
using UnityEngine;

public class MM : MonoBehaviour {

	static AndroidJavaClass unityClass;
	static AndroidJavaObject currActivity;
	static bool init = false;
	static void Init()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			unityClass 	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	public static void Buy(string ID)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!init)
			{
				init = true;
				Init();
			}
			currActivity.Call("order",ID);
		}
	}
	
	public static void SendToast(string info)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(!init)
			{
				init = true;
				Init();
			}
			currActivity.Call("SendToast", info);
		}
		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			Debug.Log(info);
		}
	}
}
