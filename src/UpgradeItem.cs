/*
 * Row widget for one upgradeable item: SetInitData stores the id, level and maximum, then redraws
 * a fill bar and a level/max label from them.
 */
using UnityEngine;

public class UpgradeItem : MonoBehaviour
{
	GameObject callbackGameObject;
	
	public UISprite itemSprite;
	public UISprite itemLevelBarSprite;
	public UILabel itemLevelLabel;
	
	int upgradeItemID;
	int upgradeItemLevel;
	
	bool isAutoRefrush = true;
	
	int upgradeItemLevelMax = 1;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
	
	public void SetInitData(GameObject callback,int itemID,int level,int levelMax = 1)
	{
		upgradeItemID = itemID;
		upgradeItemLevel = level;
		upgradeItemLevelMax = levelMax;
        callbackGameObject = callback;
		// Nothing in this class reads the flag after this.
		isAutoRefrush = false;
		RefrushUI();
	}
	
	void RefrushUI()
	{
		if(itemSprite)
		{
			itemSprite.spriteName = string.Empty;
		}
		
		if(itemLevelBarSprite)
		{
            // The fill is the level ratio, so level 3 of a maximum of 5 gives 0.6; the float casts
            // stop integer division from truncating it to 0.
            itemLevelBarSprite.fillAmount = ((float)upgradeItemLevel) / ((float)upgradeItemLevelMax);


		}
		
		if(itemLevelLabel)
		{
			itemLevelLabel.text = upgradeItemLevel + "/" + upgradeItemLevelMax;
		}
	}
}
