/*
 * Builds per-level NPC spawn waves from Tank.xml in the data folder, only when running in the
 * Windows editor. Start allocates 50 levels, sizes each level's waves by counting root children
 * named level01 to level50, then fills each wave from that element's attributes.
 */
using UnityEngine;
using System.Xml;

[System.Serializable]
public class Wave
{
	//每波时间
	public float time;
	//每波各种npc数量
	public int[]npcGroup;
}
[System.Serializable]
public class GameLevels
{
	//每个水平线的波
	public Wave[] waves;
}
//刷兵脚本
[ExecuteInEditMode]
public class NPCList : MonoBehaviour
{
	//计算水平线
	public GameLevels[] gameLevels;
	public static NPCList list;
	
	//创建一个xml文档
	XmlDocument xml=new XmlDocument(); 
	void Start()
	{
		list=this;
		//如果平台为Windows编辑器
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			xml.XmlResolver = null;
			//读取到xml
			xml.Load(UnityEngine.Application.dataPath + "/Tank.xml");
			//获得水平线的总数
			GetLevels();
			// GetWave must follow GetLevels and precede GetGroup, which fills the waves allocated
			// here.
			GetWave();
			GetGroup();
		}
	}
	//字符串拼接
	string level;
	//分配50个水平线
	void GetLevels()
	{
		// Always 50 levels; a level with no matching element gets zero waves.
		gameLevels=new GameLevels[50];
		for (int i = 0; i < gameLevels.Length; i++)
		{
			gameLevels[i]=new GameLevels();
		}
	}
	void GetWave()
	{
		for (int i = 0; i < gameLevels.Length; i++)
		{
			// Indices 0 to 8 use a zero-padded name: i = 4 gives level05, i = 9 gives level10.
			if (i>=9)
			{
				//分配每个水平线上的波数
				gameLevels[i].waves=new Wave[(xml.DocumentElement).SelectNodes("level"+(i+1)).Count];

				for (int j = 0; j < gameLevels[i].waves.Length; j++)
				{
					gameLevels[i].waves[j]=new Wave();
				}

			}
			else 
			{
				gameLevels[i].waves=new Wave[(xml.DocumentElement).SelectNodes("level0"+(i+1)).Count];
				for (int j = 0; j < gameLevels[i].waves.Length; j++)
				{
					gameLevels[i].waves[j]=new Wave();
				}
			}
		}
	}
	//取出xml里面的数据 分配到GameLevels里
	void GetGroup()
	{
		for (int i = 0; i < gameLevels.Length; i++)
		{
			if (i>=9)
			{
				level="level"+(i+1);
			}
			else 
			{
				level="level0"+(i+1);
			}
		
			//赋值给wave
			for (int j = 0; j <gameLevels[i].waves.Length; j++)
			{
				gameLevels[i].waves[j].time=float.Parse(((xml.DocumentElement)).SelectNodes(level)[j].Attributes[0].InnerText);
				// The first attribute is the wave time and the rest are NPC counts, so an element
				// with 4 attributes gives an npcGroup of length 3.
				gameLevels[i].waves[j].npcGroup=new int[((xml.DocumentElement).SelectNodes(level)[j].Attributes).Count-1];
				for (int h = 0; h < gameLevels[i].waves[j].npcGroup.Length; h++)
				{
					gameLevels[i].waves[j].npcGroup[h]=int.Parse((xml.DocumentElement).SelectNodes(level)[j].Attributes[h+1].InnerText);
				}
			}
		}
	}
}
