/*
 * Handles in-game purchases by name. Buy stores the chosen IDName entry and the requesting object
 * in static fields, then starts an AndroidSdk payment. In the editor or test mode it instead sends
 * paycode to the object named UIManager, which reaches paycode only if that object carries this
 * component. On success, IAPSucceed runs paycode, which grants gold, tanks, item counts or
 * upgrades for the stored entry and sends a refresh message to the stored object. Because type and
 * buyObj are static and overwritten by each Buy, only one purchase can be pending at a time.
 */
using UnityEngine;

public class MMSDK : MonoBehaviour
{
	static string type;
	public static GameObject buyObj;
	bool isPause = true;
	static bool isTestMode = false;
	
	/// <summary>
	/// Buy's id indexes this array, and the same id is passed to AndroidSdk.Pay, so an entry's
	/// position ties the payment to the reward chosen in paycode.
	/// </summary>
	public static string[] IDName = new string[]{"金币15000","金币40000","金币90000","金币180000","雷神坦克","赤色风暴"
		,"原地复活","超值礼包","惊喜礼包","特惠大礼包","雷神风暴大礼包","赤色风暴大礼包"
		,"一键升满","获得全部","体力补满"};	
	void Start(){
		AndroidSdk.GetSdk();
		AndroidSdk.Init();
	}	
	
	
	/// <summary>
	/// isPause starts true, so the first call is treated as a pause and later calls alternate with
	/// resume; the method toggles rather than reading the real pause state.
	/// </summary>
	void OnApplicationPause(){
		if(isPause)
		{
			AndroidSdk.onPause();
		}else
		{
			AndroidSdk.onResume();
		}
		isPause = !isPause;
	}
	
	
	/***积分计费回调结果****/     
	void IAPSucceed(string code){
		paycode(code);
	}
	
	private void paycode(string code){
		// The names differ, so at most one branch matches. The code argument is ignored, so the
		// reward depends only on the type stored by the last Buy.
		if(type == IDName[0])
		{
			PlayerManager.AddGold(15000);
			buyObj.SendMessage("RefrushGold");
		}
		if(type == IDName[1])
		{
			PlayerManager.AddGold(40000);
			buyObj.SendMessage("RefrushGold");
		}
		if(type == IDName[2])
		{
			PlayerManager.AddGold(90000);
			buyObj.SendMessage("RefrushGold");
		}
		if(type == IDName[3])
		{
			PlayerManager.AddGold(180000);
			buyObj.SendMessage("RefrushGold");
		}
		if(type == IDName[4])
		{
			UIManager.tank[1] = 1;
			buyObj.SendMessage("ChangeTankPage");
		}
		if(type == IDName[5])
		{
			UIManager.tank[2] = 1;
			buyObj.SendMessage("ChangeTankPage");
		}
		if(type == IDName[6])
		{
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[7])
		{
			UIManager.CoinMagnetNum += 10;
			UIManager.doubleFireNum += 10;
			UIManager.superBombNum += 10;
			UIManager.thunderGodNum += 5;
			PlayerManager.AddGold(30000);
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[8])
		{
			UIManager.CoinMagnetNum += 5;
			UIManager.doubleFireNum += 5;
			UIManager.superBombNum += 5;
			UIManager.thunderGodNum += 2;
			PlayerManager.AddGold(10000);
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[9])
		{
			UIManager.CoinMagnetNum += 15;
			UIManager.doubleFireNum += 10;
			UIManager.superBombNum += 10;
			UIManager.thunderGodNum += 5;
			PlayerManager.AddGold(50000);
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[10])
		{
			UIManager.CoinMagnetNum += 10;
			UIManager.doubleFireNum += 5;
			UIManager.superBombNum += 5;
			PlayerManager.AddGold(50000);
			UIManager.tank[1] = 1;
			UIManager.thunderGodGiftBox = 1;
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[11])
		{
			UIManager.CoinMagnetNum += 15;
			UIManager.doubleFireNum += 10;
			UIManager.superBombNum += 10;
			PlayerManager.AddGold(80000);
			UIManager.tank[2] = 1;
			UIManager.redStormGiftBox = 1;
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[12])
		{
			// Selects which attribute of the current tank is set to level 10. The selector is
			// reset to 0 afterwards, and 0 or any value outside 1–5 grants nothing.
			switch(UIManager.onceUpgradeMaxType)
			{
			case 1:
				PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel = 10; //武器等級滿级
				break;
			case 2:
				PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel = 10; //護甲滿等级
				break;
			case 3:
				PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel = 10; //速度滿等级
				break;
			case 4:
				PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel = 10; //睿捷滿等级
				break;
			case 5:
				PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel = 10;//转速滿等级
				break;
			}
			UIManager.onceUpgradeMaxType = 0;
			buyObj.SendMessage("RefrushUI");
		}
		if(type == IDName[13])
		{
			PlayerManager.AddGold(150000);
			buyObj.SendMessage("BuyChange");
		}
		if(type == IDName[14])
		{
			// Refills to Global.gamePointMax and records the current time in lastTankDateTime.
			UIManager.tankGamePoint = Global.gamePointMax;
			UIManager.lastTankDateTime=System.DateTime.Now;
			buyObj.SendMessage("BuyChange");
		}
	}
	
	private void tradeID(string id){
		print(id);
	}
	
	public static void Buy(int id,GameObject obj){
		// An id outside 0–14 throws IndexOutOfRangeException here, before type or buyObj is
		// changed.
		type = IDName[id];
		buyObj = obj;
		if(Application.platform == RuntimePlatform.WindowsEditor || isTestMode) {
			GameObject.Find("UIManager").SendMessage("paycode","");
			return;
		}
		
		
		if(type == IDName[0])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[1])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[2])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[3])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[4])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[5])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[6])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[7])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[8])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[9])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[10])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[11])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[12])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[13])
		{
			AndroidSdk.Pay(id);
		}
		if(type == IDName[14])
		{
			AndroidSdk.Pay(id);
		}
		
	}
	
	public static void SendToast(string  info)
	{
		MM.SendToast(info);
	
	}
	
	public static void ExitGame()
	{
		if(isTestMode){
			Application.Quit();
			return;
		}
		AndroidSdk.onQuitGame("******");
	}
}
