/*
 * Keeps game-wide settings as statics and saves player progress to saveData.xml under the
 * persistent data path. On Start, LoadData either decrypts and deserializes that file into
 * gameData or stamps a fresh SaveData with today's date. SetGameData then copies gameData into the
 * static state of Global, PlayerManager and UIManager. SaveData runs the reverse path: SetSaveData
 * gathers that static state back into gameData, which is serialized to UTF-8 XML, AES-encrypted to
 * Base64 text and written over the file. Both directions use the one key and IV pair held by AES,
 * so reading back depends on both staying the same.
 */
using System.IO;
using System.Xml;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml.Serialization;

public class Global:MonoBehaviour{
	public static Global self;
	// 游戏数据
	public SaveData gameData=new SaveData();
	public static string outString=string.Empty;//记数据
	//测试代码开关
	public static bool isTestMode = false;
	public static bool isTestToastMode = false;
	//友盟统计开关（default: false）
	public static bool isAnalytics = false;//true是统计   false是不
	//人物原始的生命值上限
	public static int gamePointMax = 60;
	//游戏每局消耗
	public static int castGamePoint = 6;
	//游戏的总关卡为30
	public static int gameLevelMax = 30;
	//解锁花费
	public static int[] unlockTankPay = new []
	{
		0,8,18
	};
	//人物名字  天启 雷神 赤色风暴
	public static string[] playerTankName = new []
	{   "天启",
		"雷神",
		"赤色风暴"
	};
	//GameOver卡8万金币
	public static int gameOverCardGold = 80000;
	
	//是否从主界面跳转进入游戏界面
	public static bool isMainPageJumpIn = false;
	
	/// <summary>
	/// Defaults used when the save holds no positive value; SetGameData overwrites them from the
	/// save and SetSaveData writes them back.
	/// </summary>
	public static int normalUnlockLevel = 100001;
	public static int hardUnlockLevel = 110001;
	public static List<int> normalLevelStarList = new List<int>();
	public static List<int> hardLevelStarList = new List<int>();
	
	private void Start() {
		self = this;
		// Loading runs once, right after the singleton is set, so later scripts read statics that
		// are already filled.
		LoadData();
	}
	
	private void Update () {
	}
	
	/// <summary>
	/// 程序暂停时调用
	/// </summary>
	/// <param name="pauseStatus"></param>
	void OnApplicationPause(bool pauseStatus)
	{
	}
	
	//完成登录初始化的最终工作
	private void SetGameData() {
		// A stored value of 0 or less, as in a fresh SaveData, keeps the static default; for
		// example normalUnlockLevel stays 100001.
		normalUnlockLevel = gameData.normalUnlockLevel > 0 ? gameData.normalUnlockLevel : normalUnlockLevel;
		hardUnlockLevel = gameData.hardUnlockLevel > 0 ? gameData.hardUnlockLevel : hardUnlockLevel;
		// Without a saved tank array the rest is skipped, so a new save leaves gold, props and
		// upgrade levels at their current static values; when tank is set, props needs at least 9
		// entries and levels 3 rows of 6.
		if (gameData.tank == null)
		{
			return;
		}
		PlayerManager.playerGoldNum = gameData.gold;
		UIManager.tank = gameData.tank;
		UIManager.payOne = gameData.payOne;
		UIManager.tankGamePoint = gameData.tankGamePoint;
		UIManager.BombNum = gameData.props[0];
		UIManager.SkillNum = gameData.props[1];
		UIManager.GodNum = gameData.props[2];
		UIManager.CoinMagnetNum = gameData.props[3];
		UIManager.doubleFireNum = gameData.props[4];
		UIManager.superBombNum = gameData.props[5];
		UIManager.thunderGodNum = gameData.props[6];
		UIManager.thunderGodGiftBox = gameData.props[7];
		UIManager.redStormGiftBox = gameData.props[8];
		// Row i holds tank i's six upgrade levels in the order weapons, armor, move speed, attack
		// speed, turret speed, props adsorption; SetSaveData writes the same order.
		for (int i = 0; i < 3; i++) {
			int[] l = gameData.levels[i];
			PlayerManager.PlayerAttribute a = PlayerManager.playerAttribute[i];
			a.weaponsLevel = l[0];
			a.ArmorLevel = l[1];
			a.moveSpeedLevel = l[2];
			a.attackSpeedLevel = l[3];
			a.turretSpeedLevel = l[4];
			a.propsAdsorptionLevel = l[5];
		}
	}
	
	//获取目标数据
	private void SetSaveData() {
		gameData.normalUnlockLevel = normalUnlockLevel;
		gameData.hardUnlockLevel = hardUnlockLevel;
		gameData.gold = PlayerManager.playerGoldNum;
		gameData.tank = UIManager.tank;
		gameData.payOne = UIManager.payOne;
		gameData.tankGamePoint = UIManager.tankGamePoint;
		// This order must match the indices 0 through 8 that SetGameData reads, or item counts
		// load into the wrong counters.
		gameData.props = new int[] { UIManager.BombNum, UIManager.SkillNum, UIManager.GodNum, UIManager.CoinMagnetNum, UIManager.doubleFireNum,
			UIManager.superBombNum, UIManager.thunderGodNum, UIManager.thunderGodGiftBox, UIManager.redStormGiftBox };
		// Always rebuilt as three rows of six, one row per entry of PlayerManager.playerAttribute.
		gameData.levels = new int[3][];
		for (int i = 0; i < 3; i++) {
			PlayerManager.PlayerAttribute a = PlayerManager.playerAttribute[i];
			gameData.levels[i] = new int[] { a.weaponsLevel, a.ArmorLevel, a.moveSpeedLevel, a.attackSpeedLevel, a.turretSpeedLevel, a.propsAdsorptionLevel };
		}
	}
	
	//加载本地化文件
	public void LoadData() {
		//路径是否存在文件
		if (File.Exists(Application.persistentDataPath + "//saveData.xml")) {
			// gameData is replaced by the deserialized object; a deserialization failure yields an
			// empty SaveData with default fields.
			ParsingSaveData(out gameData, Application.persistentDataPath + "//saveData.xml");
		} else {
			// With no file yet, the SaveData from the field initializer is kept and only its
			// creation date is set.
			gameData.SetBaseData();
		}
		// Runs in both branches so the statics reflect whatever gameData now holds.
		SetGameData();
	}
	
	//保存本地化文件
	public void SaveData() {
		//赋值
		SetSaveData();
		//创建文件
		StreamWriter sw;
		//创建xml xml的序列化
		string xml = SerializeObject(gameData);
		// The path and file name must match LoadData, or the written file is never read back.
		FileInfo file = new FileInfo(Application.persistentDataPath+"//saveData.xml");
		// Both branches end with a new, empty file from CreateText, so the old contents are fully
		// replaced.
		if(!file.Exists)
		{
			//如果路径不存在文件 创建文件
			sw = file.CreateText(); 
		}
		else
		{
			//如果存在文件则删除
			file.Delete();
			//创建文件
			sw = file.CreateText();
		}
		//创造加密
		xml = AES.Encrypt(xml,AES.key,AES.kv);
		//加密过的写入到sw 文件
		sw.Write(xml);	
		//写数据
		sw.Close(); //关闭
		sw.Dispose() ;//释放
	}
	
	//解析xml
	private void ParsingSaveData(out SaveData data, string fileName) { 
		// The file holds the Base64 text written by SaveData, so the whole file is read before
		// decrypting.
		StreamReader sr = File.OpenText(fileName);
		//文件结构
		string xml = sr.ReadToEnd();
		sr.Close();
		//先进行解密进行解密
		//加密是自己创造一个key
		xml = AES.Decrypt(xml,AES.key,AES.kv);
		// 再进行反序列化
		data = (SaveData)DeserializeObject(xml);
	}
	//序列化
	private string SerializeObject(object pObject) {
		// The XmlSerializer is built for SaveData, so pObject must be a SaveData; the XML is
		// written as UTF-8 into memory and then decoded back to a string.
		string strXmlizedString = null;
		//创建流
		MemoryStream mStream = new MemoryStream();
		//创建序列化
		XmlSerializer xs = new XmlSerializer(typeof(SaveData));
		//备份
		XmlTextWriter xtw = new XmlTextWriter(mStream,Encoding.UTF8);
		//序列化备份
		xs.Serialize(xtw, pObject); 
		// BaseStream returns the MemoryStream passed to the writer, whose buffer is read next.
		mStream = (MemoryStream)xtw.BaseStream;
		//转化成xml
		strXmlizedString = UTF8ByteArrayToString(mStream.ToArray());
		return strXmlizedString;
	}
	//反序列化
	private object DeserializeObject(string pXmlizedString) { 
		//捕获异常
		try{
			XmlSerializer xs = new XmlSerializer(typeof(SaveData));
			MemoryStream mStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
			XmlTextWriter xtw = new XmlTextWriter(mStream,Encoding.UTF8);

			// Reads from a MemoryStream built from the UTF-8 bytes of the decrypted string.
			return xs.Deserialize(mStream);
		}
		catch(Exception){
			// Any exception here yields a blank SaveData, whose zero unlock levels and null tank
			// make SetGameData keep the defaults.
			return new SaveData();
		}
	}
	
	/// <summary>
	/// Turns the serialized bytes back into the XML string for SerializeObject.
	/// </summary>
	private string UTF8ByteArrayToString(Byte[] characters) {
		UTF8Encoding encoding = new UTF8Encoding();
		String constructedString = encoding.GetString(characters);
		return(constructedString);
	}
	
	private Byte[] StringToUTF8ByteArray(string pXmlString) {

		UTF8Encoding encoding = new UTF8Encoding();
		Byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
}
//内部类AES
class AES 
{
	//16字节的向量
	public static string kv      = "AES_IV_16_CHARS_";
	//key 是一个16字节的密钥
	public static string key      = "AES_KEY_16_CHARS";
	//跟着微软文档做的
	//字符串进行加密  
	public static string Encrypt(string toEncrypt, string key, string iv) {
		//加先把密钥转化为字节数组
		byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
		//加密kv
		byte[] ivBytes = System.Text.Encoding.UTF8.GetBytes(iv);

		//加密的原始文
		byte[] toEncryptBytes = System.Text.Encoding.UTF8.GetBytes(toEncrypt);
		//创建一个加密类
		System.Security.Cryptography.RijndaelManaged rm = new System.Security.Cryptography.RijndaelManaged();
		//并把他们初始化
		rm.Key = keyBytes;
		// Key and IV are the UTF-8 bytes of the given strings; a 16-character ASCII key gives a
		// 128-bit key, and the IV must be 16 bytes to match the block size.
		rm.IV = ivBytes;
		rm.Mode = System.Security.Cryptography.CipherMode.CBC;
		// CBC with PKCS7 padding: a 20-byte input is padded to 32 bytes, two blocks; Decrypt must
		// use the same mode and padding.
		rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
		//获取加密对象
		System.Security.Cryptography.ICryptoTransform cTransform = rm.CreateEncryptor();
		//定义缓存区域
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptBytes, 0, toEncryptBytes.Length);
        // Base64 keeps the ciphertext as text so a StreamWriter can write it.
        return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}
	
	/// <summary>
	/// Reverses Encrypt: Base64-decode, decrypt with the same key, IV, CBC and PKCS7, then read the
	/// bytes as UTF-8; malformed input or a different key throws, and ParsingSaveData passes that
	/// on to its caller.
	/// </summary>
	public static string Decrypt(string toDecrypt, string key, string iv) {
		//转化成字节数组
		byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
		//转化成字节数组
		byte[] ivBytes = System.Text.Encoding.UTF8.GetBytes(iv);
		//加密的原始数据
        byte[] toEncryptArray = System.Convert.FromBase64String(toDecrypt);
		//创建一个加密对象
		System.Security.Cryptography.RijndaelManaged rm = new System.Security.Cryptography.RijndaelManaged();
		//进行初始化
		rm.Key = keyBytes;
		rm.IV = ivBytes;
		rm.Mode = System.Security.Cryptography.CipherMode.CBC;
		rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
		//获取一个解密对象
		System.Security.Cryptography.ICryptoTransform cTransform = rm.CreateDecryptor();
		//获取解密之后的数据
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return System.Text.Encoding.UTF8.GetString(resultArray);
	}
}

//存储数据
public class SaveData{
	//普通的解锁等级
	public int normalUnlockLevel;
	//困难的解锁等级
	public int hardUnlockLevel;
	//首次登陆游戏日期
	public DateTime createFileTime = new DateTime();
	/// <summary>
	/// gold maps to PlayerManager.playerGoldNum and tankGamePoint to UIManager.tankGamePoint.
	/// </summary>
	public int gold, tankGamePoint;
	/// <summary>
	/// These stay null until SetSaveData fills them; props holds nine item counts in SetSaveData's
	/// order.
	/// </summary>
	public int[] tank, payOne, props;
	/// <summary>
	/// Jagged array of three rows, six upgrade levels per row.
	/// </summary>
	public int[][] levels;
	public SaveData() {
	}
	//基础数据
	public void SetBaseData() {
		//现在的日期 Date代表日期
		createFileTime = System.DateTime.Now.Date;
	}
	
	private void Update() {
	}
}
