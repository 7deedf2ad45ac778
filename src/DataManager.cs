/*
 * Singleton that loads the "Level" access data from FAccess_Loader on the first GetLevelData call
 * and returns the cached object afterwards.
 */
using UnityEngine;

public class DataManager : MonoBehaviour {
	public static DataManager  self;
	FAccess_Data levelAccessData;
	void Start () {
		self = this;
	}
	
	void Update () {
	}
	
	//获取关卡等级数据
	public FAccess_Data GetLevelData() {
		if (levelAccessData == null) {
			FAccess_Loader.Handle ().GetAccessData ("Level", ref levelAccessData);
		}

		if (levelAccessData != null) {

			return levelAccessData;
		}
		return null;
	}
}
