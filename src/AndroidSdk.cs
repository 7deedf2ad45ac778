/*
 * Bridges the game to a Java class on Android through Unity's JNI wrappers, and guards every call
 * so the game keeps running off-device or when the Java side fails. GetSdk must run first. It
 * caches the UnityPlayer class, the current activity and the Java SDK class in static fields that
 * every other method reads. Each method checks the platform, forwards its arguments to a
 * same-named static Java method and swallows exceptions. Methods that return a value substitute a
 * fixed fallback when not on Android or when the call throws, and GetServerAddress also caches its
 * answer in baseUrl.
 */
using System;
using UnityEngine;

public class AndroidSdk : MonoBehaviour
{
	/// <summary>
	/// Null until GetSdk assigns it, so a call made earlier throws inside its try block and falls
	/// back to that method's default.
	/// </summary>
	static AndroidJavaClass SDK;
	static AndroidJavaClass unityClass;
	static AndroidJavaObject currActivity;
	/// <summary>
	/// Cached result of GetServerAddress; once non-empty it is returned without asking Java again,
	/// so assigning it beforehand overrides the lookup.
	/// </summary>
	public static string baseUrl = null;
	
	/// <summary>
	/// Looks up the activity before the SDK class because Init passes it to Java; if a lookup
	/// throws, fields assigned before the failure keep their new values and the rest stay unset.
	/// </summary>
	public static void GetSdk()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
				SDK = new AndroidJavaClass("com.galtatia.SDK");
			}
			catch (Exception ex)
			{
			}
		}
	}

	public static void Init()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				// Uses the activity cached by GetSdk, so Init must be called after GetSdk.
				SDK.CallStatic("Init", currActivity);
			}
			catch (Exception ex)
			{
			}
		}
	}
	/// <summary>
	/// Callers must handle two shapes: null when the Java call throws, and a fixed two-element
	/// array when not on Android.
	/// </summary>
	public static string[] GetIsCheckPayWay()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<string[]>("GetIsCheckPayWay");
			}
			catch(Exception ex)
			{
				return null;
			}
		}
		return new string[] { "0", "00000000000" };
	}
	
	public static void IsStopIap()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("IsStopIap");
			}
			catch (Exception ex)
			{
			}
		}
	}
	
	public static void HttpCallBack(string message)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("HttpCallBack", message);
			}
			catch (Exception ex)
			{
			}
		}
	}
	public static void GameUserId(int id)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
			}
			catch (Exception ex)
			{
			}
		}
	}

	//联网支付
	public static void Pay(int id)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				// Fire-and-forget: the id goes to Java as an int and nothing is returned here.
				SDK.CallStatic("Pay", id);
			}
			catch (Exception ex)
			{
			}
		}
	}

	//app重新启动
	public static void onResume()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("onResume");
			}
			catch (Exception ex)
			{
			}
		}
	}
	public static void onPause()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("onPause");
			}
			catch (Exception ex)
			{
			}
		}
	}
	public static void gamePause()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("gamePause");
			}
			catch (Exception ex)
			{
			}
		}
	}
	/// <summary>
	/// The defaults differ: true off Android, but false when the Java call throws.
	/// </summary>
	public static bool isChannel()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<bool>("isChannel");
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// The failure path and the off-Android path return the same fixed token, so the returned value
	/// alone does not tell them apart.
	/// </summary>
	public static string getDeviceToken()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<string>("getDeviceToken");
			}
			catch (Exception ex)
			{
				return "diannao";
			}
		}
		return "diannao";
	}

	/// <summary>
	/// 0 serves as both the off-Android value and the failure value.
	/// </summary>
	public static int getPayType()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<int>("getPayType");
			}
			catch (Exception ex)
			{
				return 0;
			}
		}
		return 0;
	}
	/// <summary>
	/// Returns String.Empty rather than null whenever no name is available.
	/// </summary>
	public static string getChannelName()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<string>("getChannelName");
			}
			catch (Exception ex)
			{
				return String.Empty;
			}
		}
		return String.Empty;
	}


	public static bool IsShowMoreGame()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<bool>("IsShowMoreGame");
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		return false;
	}

	public static void ShowMoreGame() 
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("ShowMoreGame");
			}
			catch (Exception ex)
			{
			}
		}
	}

	/// <summary>
	/// Index 0 holds a title and index 1 the body text; the same fixed pair is returned when the
	/// Java call throws and when not on Android.
	/// </summary>
	public static string[] GetInfo()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<string[]>("GetInfo");
			}
			catch (Exception ex)
			{
				return new string[] { "联系我们", "游戏名称：反恐女神\n版本号：1.0\n\n游戏类型：飞行射击\n发行商：示例游戏发行公司\n\n客服电话：000-00000000\n\n客服信箱：support@publisher.example\n\n客服QQ：0000000000" };
			}
		}
		else 
		{
			return new string[] { "联系我们", "游戏名称：反恐女神\n版本号：1.0\n\n游戏类型：飞行射击\n发行商：示例游戏发行公司\n\n客服电话：000-00000000\n\n客服信箱：support@publisher.example\n\n客服QQ：0000000000" };
		}
	}

	/// <summary>
	/// Resolves once and then caches. On Android the Java boolean picks one of two fixed base URLs:
	/// true picks the first, while false or an exception picks the second. On other platforms the
	/// first is used. For example, a Java call returning false leaves baseUrl at the second URL for
	/// the rest of the process.
	/// </summary>
	public static string GetServerAddress()
	{
		if (!string.IsNullOrEmpty(baseUrl))
		{
			return baseUrl;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				if (SDK.CallStatic<bool>("GetServerAddress"))
				{
					baseUrl = "http://fpsdev.game-api.example/api";
				}
				else
				{
					baseUrl = "http://fps2.game-api.example/api";
				}
			}
			catch (Exception ex)
			{
				baseUrl = "http://fps2.game-api.example/api";
			}
			return baseUrl;
		}
		else
		{
			baseUrl = "http://fpsdev.game-api.example/api";
			return baseUrl;
		}
	}

	/// <summary>
	/// Hands the string on to Java and returns its boolean; false when off Android or when the call
	/// fails.
	/// </summary>
	public static bool onQuitGame(string messageObj)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<bool>("onQuitGame", messageObj);
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		return false;
	}

	public static bool QuitGameShowPause()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				return SDK.CallStatic<bool>("QuitGameShowPause");
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// Invoked from GameIAP.OnApplicationQuit when the app shuts down.
	/// </summary>
	public static void onKillProcess()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("onKillProcess");
			}
			catch (Exception ex)
			{
			}
		}
	}

	//等级
	public static void SetPlayerLevel(int level)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("SetPlayerLevel", level);
			}
			catch (Exception ex)
			{
			}
		}
	}
	//开始关卡
	public static void StartLevel(string level)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("StartLevel", level);
			}
			catch (Exception ex)
			{
			}
		}
	}
	//死亡
	public static void FailLevel(string level)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("FailLevel", level);
			}
			catch (Exception ex)
			{
			}
		}
	}
	//完成
	public static void FinishLevel(string level)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("FinishLevel", level);
			}
			catch (Exception ex)
			{
			}
		}
	}

	//买道具，数量，价格
	public static void BuyProp(string item, int number, int price)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("BuyProp", item, number, price);
			}
			catch (Exception ex)
			{
			}
		}
	}
	//消费，数量，价格
	public static void UmengPay(int number, int price)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				// Two-int form; the Java method of the same name is picked by the JNI signature
				// built from the argument types.
				SDK.CallStatic("UmengPay", number, price);
			}
			catch (Exception ex)
			{
			}
		}
	}

	public static void UmengPay(int number, int price, int Gold, string propName)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				// Shares the Java name with the two-argument overload; the four arguments select a
				// different Java signature.
				SDK.CallStatic("UmengPay", number, price, Gold, propName);
			}
			catch (Exception ex)
			{
			}
		}
	}

	//使用道具，数量，价格
	public static void UseProp(string item, int number, int price)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				SDK.CallStatic("UseProp", item, number, price);
			}
			catch (Exception ex)
			{
			}
		}
	}

	//获奖金额(金币) 
	public static void Bonus(double coin, int channel)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				// coin is sent as a Java double, so the matching Java method must take a double
				// followed by an int.
				SDK.CallStatic("Bonus", coin, channel);
			}
			catch (Exception ex)
			{
			}
		}
	}

	//获奖金额(道具) //string item, int number, 数量， int price 价格
	public static void Bonus(string item, int number, int price, int channel)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			try
			{
				// Four-argument overload of the same Java name, told apart from the (double, int)
				// form by its signature.
				SDK.CallStatic("Bonus", item, number, price, channel);
			}
			catch (Exception ex)
			{
			}
		}
	}

}
