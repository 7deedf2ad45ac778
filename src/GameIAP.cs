/*
 * Keeps a persistent singleton that forwards application pause, resume and quit to AndroidSdk and
 * relays purchase results to a waiting object. ShowIapUI stores the object to notify in a static
 * field and starts the Java-side payment, and IAPSucceed later sends RefrushGold to that object.
 */
using UnityEngine;

public class GameIAP : MonoBehaviour {
	public static int versionCode = 4;
	public static int buyType = 0; //购买类型 0 头目卡片付费，1 游戏复活付费
	public static GameIAP gameIap;
	public static string curVersionName;
	public static string DeviceToken = null;
	public static string ChannelIName = null;
	
	private static GameObject _messageObj;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		gameIap = this;
	}

	private bool isPause = true;
	void OnApplicationPause()
	{
		// Alternates between onPause and onResume on successive calls, starting with onPause,
		// instead of reading Unity's pause state.
		if(isPause)
		{
			AndroidSdk.onPause();
		}
		else
		{
			AndroidSdk.onResume();
		}
		isPause = !isPause;
	}

	//app关闭调用
	void OnApplicationQuit()
	{
		AndroidSdk.onKillProcess();
	}

	int[] payNum=new int[]{50,300,10,55,120,180,370};//点击确认购买后的道具和金币数量 金币在前
	int[] payPrice = new int[] { 5, 25, 1, 5, 10, 15, 30 }; //付费点
	public static void ShowIapUI(int id, GameObject messageObj = null)
	{
		// Only the latest messageObj is kept, so a second call made before a result arrives
		// replaces the first.
		_messageObj = messageObj;
		AndroidSdk.Pay(id);
	}

	public void IAPSucceed(string ids)
	{
		int id = int.Parse(ids);

		if(_messageObj != null)
		{
			// RequireReceiver makes Unity log an error if nothing on the object handles
			// RefrushGold.
			_messageObj.SendMessage("RefrushGold",SendMessageOptions.RequireReceiver);
		}
	}
}
