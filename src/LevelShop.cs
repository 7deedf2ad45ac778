/*
 * Runs a shop screen built from NGUI widgets and pauses the game while it is open. Start chooses
 * Chinese or English texts by UIManager.currentLang, then fills the attribute and prop grids, the
 * prop list and the tank panel. Click handlers receive the pressed GameObject and branch on its
 * name. Upgrade and buy paths call PlayerManager.LessenGold, raise per-tank levels in
 * PlayerManager.playerAttribute or item counts on UIManager, then redraw through ChangeLevel,
 * ChangeSprite and ChangeShowInfo. Leaving buttons play the tweens and lock input through
 * isClickButton; AnimateFinished then switches menus by buttonName, and OnDestroy records the time
 * spent and destroys the spawned camera and tank models.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商店脚本
/// </summary>

public class LevelShop : MonoBehaviour
{
	#region 购买之前
	/// <summary>
	/// Shown only while tipTime is above zero; TipGold switches it on and off on every Update call.
	/// </summary>
	public UISprite tipGold;
	public GameObject showCameraPrefab;
	/// <summary>
	/// Instance of showCameraPrefab created in Start and destroyed in OnDestroy.
	/// </summary>
	GameObject showCamera;
	public GameObject continueObj;
	public GameObject panel;
	
	public UITexture showObj1;
	public UISprite showObj2;
	public UISprite typeBack;
	/// <summary>
	/// Detail sprite names for the attribute grid, indexed by selectIco. Slots 0 and 1 are empty
	/// because ChangeShowInfo shows showObj1 for those slots and never reads them. The tank number
	/// is read once, when the component is constructed, whereas UpdateType reads it again on each
	/// call.
	/// </summary>
	string[] attributeShow = new string[]{string.Empty,string.Empty,"UI_Shop_Attribute_Tank0"+(PlayerManager.currentTank+1)+"_MovementSpeed",
		"UI_Shop_Attribute_FireRate","UI_Shop_Attribute_TurretSpeed","UI_Shop_Attribute_CoinMagnet"};
	/// <summary>
	/// Detail sprite names for the prop grid, indexed by selectIco in ChangeShowInfo.
	/// </summary>
	string[] propShow = new string[]{"UI_Shop_Prop_Tank0"+(PlayerManager.currentTank+1)+"_Bomb",
		"Button_MaxFirePower_Enable","UI_Shop_Prop_Tank0"+(PlayerManager.currentTank+1)+"_God","UI_Shop_Attribute_CoinMagnet"};
	public UILabel[] showInfo;
	/// <summary>
	/// Upgrade cost tables, indexed by the current level from 0 to 10; for example, a tank at level
	/// 3 pays 2030 to reach level 4. The eleventh entry, 0, is only displayed once level 10 is
	/// reached, because UpgradeButton refuses upgrades at 10. Every table must keep 11 entries,
	/// since ChangeLevel indexes it with levels up to 10.
	/// </summary>
	int[] armorSpendMoney = new int[]{290,580,1160,2030,3190,4640,6380,8410,10730,13340,0};
	int[] weaponsSpendMoney = new int[]{290,580,1160,2030,3190,4640,6380,8410,10730,13340,0};
	int[] moveSpeedSpendMoney = new int[]{290,580,1160,2030,3190,4640,6380,8410,10730,13340,0};
	int[] attackSpeedMoney = new int[]{290,580,1160,2030,3190,4640,6380,8410,10730,13340,0};
	int[] turretSpeedMoney = new int[]{290,580,1160,2030,3190,4640,6380,8410,10730,13340,0};
	int[] propsAdsorptionMoney = new int[]{290,580,1160,2030,3190,4640,6380,8410,10730,13340,0};
	/// <summary>
	/// UpgradeButton's prop mode charges bombMoney, skillMoney, godMoney and coinMagnetMoney.
	/// BuyProp charges doubleFire, superBomb, coinMagnetMoney and thunderGod. ChangeLevel and
	/// SetProp print these same fields, so the labels follow any price change.
	/// </summary>
	int bombMoney = 5000;
	int doubleFire = 8500;
	int superBomb = 10000;
	int thunderGod = 10000;
	int skillMoney = 10000;
	int doubleGoldMoney = 50000;
	int godMoney = 20000;
	int coinMagnetMoney = 3000;
	public UILabel goldNum;
	/// <summary>
	/// Name of the last pressed object, stored by ButtonMessage. AnimateFinished reads it after the
	/// tweens and then clears it.
	/// </summary>
	string buttonName;
	public UITweener[] tweenTrans;
	int showPanelType;//0,tank;1,prop
	public UILabel[] typeName;
	public UILabel[] currentLevel;
	public UILabel[] costGold;
	public UISprite[] typeSprite;
	public UISprite[] typeBackSprite;
	public UILabel[] upgrade;

	/// <summary>
	/// 0 selects the attribute grid and 1 the prop grid; Start sets 1 when the shop opens as
	/// Shop02.
	/// </summary>
	[HideInInspector]
	public int selectType;
	string[] attributeName;
	string[] propName;
	/// <summary>
	/// Counts printed beside each prop by SetProp. They mirror the amounts BuyProp adds for slots 1
	/// to 4: 5, 3, 5 and 2.
	/// </summary>
	int[] propNum;
	string[] attributeTip;
	string[] propTip;
	string upgradeName1;
	string upgradeName2;
	
	UIFont currentFont;

	/// <summary>
	/// Set by PlayAnimate and cleared at the end of AnimateFinished; while it is true, every click
	/// handler returns at once.
	/// </summary>
	bool isClickButton;

	int TDBombNum;
	int TDSkillNum;
	int TDDoubleGoldNum;
	int TDResurrectionNum;
	int TDGodNum;

	/// <summary>
	/// Time.time at Start; OnDestroy subtracts it to get the time spent in the shop.
	/// </summary>
	float waitTime;
	/// <summary>
	/// Set to 10 on a failed purchase and lowered by 0.1 on each TipGold call.
	/// </summary>
	float tipTime;

	void Start ()
	{
		// Return and CloseShop set this back to run only when the previous UI state was run.
		UIManager.gameState = UIManager.GameState.Pause;

		waitTime=Time.time;

		if (showCamera==null)
		{
			showCamera=Instantiate(showCameraPrefab) as GameObject;
		}

		// Called here and again from SetTank. The second call returns early once showTankList
		// holds more than one model.
		InitShowTank();

		if(UIManager.preUiState != UIManager.UIState.SelectTank)
		{
			NGUITools.SetActive(continueObj,false);
		}
		if (UIManager.uiState == UIManager.UIState.Shop02) 
		{
			selectType=1;
		}

		// Called directly so the gold label and tip visibility are set before the first frame is
		// drawn.
		Update();

		// Must be set before SetProp, which prints these counts.
		propNum = new int[]{5,3,5,2};
		// The text arrays and font chosen here must exist before UpdateType, SetProp and SetTank
		// run, because those methods index them by selectIco and selectProp.
		if (UIManager.currentLang == UIManager.Chinese) {
			currentFont = UIManager.UIManagerScript.uiFont[0];
			upgradeName1 = "升级";
			upgradeName2 = "购买";
			attributeName = new string[]{"炮塔升级","护甲升级","移动速度","攻击速度","瞄准速度","道具吸附"};
			propName = new string[]{"火力加倍","终极导弹","道具吸取","变身雷神"};
			attributeTip = new string[]{"提示："+"升级炮塔提高攻击强度","提示："+"升级护甲防御减少伤害","提示："+"提升坦克移动速度","提示："+"提升坦克攻击速度","提示："+
				"提升坦克锁定敌人速度","提示："+"提升坦克自动吸附道具范围"};
			propTip = new string[]{"一段时间内火力加倍","对关卡内所有敌人进行攻击","坦克自动吸附附近道具和金币","变身雷神持续打击敌人"};
		} else {
			currentFont = UIManager.UIManagerScript.uiFont[1];
			upgradeName1 = "UPG";
			upgradeName2 = "Buy";
			attributeName = new string[]{"Turret Level","Armor Level","Move speed","Attack speed","Aiming speed","Props magnet"};
			propName = new string[]{"Bomb ","Super missile","Multiple coins","Resurrection","Invinciblez"};
			attributeTip = new string[]{"Tip: "+"Upgrade Turrets increases attack power","Tip: "+"Upgrade Armor Defense harm reduction","Tip: "+"Upgrade tank movement speed",
				"Tip: "+"Upgrade tank attack speed","Tip: "+"Enhance tank the speed of target enemy","Tip: "+"Upgrade props adsorption skill"};
			propTip = new string[]{"Tip: "+"Buy enough bomb defense the enemy attack","Tip: "+"Bombed all enemies within the screen",
				"Tip: "+"Obtained by multiple award gold","Tip: "+"Died after the resurrection","Tip: "+"Within the current level is invincible"};
		}
		// Applies the chosen font to every label that shows localized text.
		for(int i =0;i < showInfo.Length;i ++)
		{
			showInfo[i].font = currentFont;
		}
		for(int i =0;i < typeName.Length;i ++)
		{
			typeName[i].font = currentFont;
		}
		for(int i =0;i < upgrade.Length;i ++)
		{
			upgrade[i].font = currentFont;
		}
		
		// Draws the grid for selectType, fills the prop list, then the tank panel, and finally
		// makes the tank panel the visible one.
		UpdateType();

		SetProp();
		
		SetTank();
		showPanelType = 0;
		UpdateShowPanel();
	}

	/// <summary>
	/// Called once per Update, so the tip's lifetime depends on frame count rather than seconds: a
	/// tipTime of 10 stays visible for about 100 calls.
	/// </summary>
	void TipGold()
	{
		
		if(tipTime <= 0)
		{
			tipGold.enabled = false;
		}else
		{
			tipGold.enabled = true;
			tipTime -= 0.1f;
		}
	}
	
	/// <summary>
	/// Toggles every tween in tweenTrans and locks all clicks until AnimateFinished clears
	/// isClickButton.
	/// </summary>
	void PlayAnimate()
	{
		isClickButton = true;
		for (int i =0 ;i < tweenTrans.Length;i ++)
		{
			tweenTrans[i].Toggle();
		}
	}
	
	/// <summary>
	/// Completes the action named by buttonName once the tweens have played.
	/// </summary>
	void AnimateFinished()
	{
		switch(buttonName)
		{
		// When the previous state was run, this resumes play, shows the run menu and destroys the
		// Shop02 menu object as well as this one. When it was GameFail, it returns to that menu
		// instead.
		case "Return":
			if(UIManager.preUiState == UIManager.UIState.SelectTank)
			{
				UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectTank);
			}else
			{
				if( UIManager.preUiState == UIManager.UIState.run )
				{
					UIManager.gameState = UIManager.GameState.run;
					UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.run);
					NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
				}else if(UIManager.preUiState == UIManager.UIState.GameFail)
				{
					UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
					NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
				}
			}
			NGUITools.Destroy (gameObject);

			break;
		// Destroys this object first, then opens level selection.
		case "Continue":
			NGUITools.Destroy(gameObject);

			UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectLevel);
			break;
		case "KeyUpgrade":
			UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.KeyUpgrade);
			NGUITools.Destroy (gameObject);
			break;
		case "Pay":
			UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.Pay);
			NGUITools.Destroy (gameObject);
			break;
		case "CloseShop":
			if(UIManager.preUiState == UIManager.UIState.SelectTank)
			{
				UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.SelectTank);
			}else
			{
				if( UIManager.preUiState == UIManager.UIState.run )
				{
					UIManager.gameState = UIManager.GameState.run;
					UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.run);
					NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
				}else if(UIManager.preUiState == UIManager.UIState.GameFail)
				{
					UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GameFail);
					NGUITools.Destroy(UIManager.UIManagerScript.currentMenu[(int)UIManager.UIState.Shop02].menu.gameObject);
				}
			}
			NGUITools.Destroy (gameObject);

			break;
		// Any other stored name ends here; ShowAddGold runs only when UIManager.payOne[1] is 0.
		default:
			if(UIManager.payOne[1] == 0)
			{
				UIManager.UIManagerScript.ShowAddGold();
			}
			break;
		}
		// Cleared so that a later call does not act on the same button again.
		buttonName = string.Empty;
		isClickButton = false;
	}
	void OnDestroy()
	{
		// Example: if Start ran at Time.time 12.0 and the object is destroyed at 42.5, shopTime
		// becomes 30.5.
		NPCManager.shopTime = Time.time-waitTime;

		if(showCamera!=null)
		{
			Destroy(showCamera);
		}
		if (currentShowTank!=null)
		{
			Destroy(currentShowTank);
		}
		// Resets timeScale to 1 however it was set while the shop was open.
		Time.timeScale = 1;

		// Destroys every preview model instantiated by InitShowTank.
		OnDestroyTank ();
	}
	
	/// <summary>
	/// Dispatches the shop's main buttons by object name. Only Return, Continue, Pay, KeyUpgrade
	/// and CloseShop go through PlayAnimate, and so reach AnimateFinished.
	/// </summary>
	void ButtonMessage(GameObject obj)
	{
		if(isClickButton)
		{
			return;
		}
		buttonName = obj.name;
		switch(obj.name)
		{
		case "Return"://离开商店
			// With NPCManager.guideState at -2, leaving is blocked. buttonName has already been
			// updated at this point.
			if(NPCManager.guideState == -2)
			{
				return;
			}

			// When returning to running play with a live WeaponsScript, this calls its weapon,
			// armor and attack-speed change methods before the data is saved.
			if(UIManager.preUiState == UIManager.UIState.run && PlayerManager.WeaponsScript != null)
			{
				PlayerManager.WeaponsScript.WeaponsChange();
				PlayerManager.WeaponsScript.ArmorsChange();
				PlayerManager.WeaponsScript.AttackSpeedChange();
			}

			UIManager.SaveData();
			PlayAnimate();

			break;
		case "Continue":
			PlayAnimate();
			break;
		// Switches between the tank and prop panels at once, with no tween and no input lock.
		case "Tank":
			showPanelType=0;
			UpdateShowPanel();
			break;
		case "Prop":
			showPanelType=1;
			UpdateShowPanel();
			break;
		case "Pay":
			PlayAnimate();
			break;
		case "KeyUpgrade":
			PlayAnimate();
			break;
		case "CloseShop":
			if(NPCManager.guideState == -2)
			{
				return;
			}
			
			if(UIManager.preUiState == UIManager.UIState.run && PlayerManager.WeaponsScript != null)
			{
				PlayerManager.WeaponsScript.WeaponsChange();
				PlayerManager.WeaponsScript.ArmorsChange();
				PlayerManager.WeaponsScript.AttackSpeedChange();
			}
			UIManager.SaveData();
			PlayAnimate();

			break;
		// Calls MMSDK.Buy with 4 for tank index 1 and with 5 for tank index 2, passing this
		// object; any other index does nothing.
		case "Unlock":
			if(selectTankIndex == 1)
			{
				MMSDK.Buy(4,gameObject);
			}
			else if(selectTankIndex == 2)
			{
				MMSDK.Buy(5,gameObject);
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Redraws the grid for selectType: button captions, panels, slot names and slot sprites. It
	/// then resets the selection to slot 0 and refreshes the levels and detail view.
	/// </summary>
	void UpdateType()
	{
		//商店页面状态
		if(selectType == 0)
		{
			typeBack.spriteName = "Button_Shop_Attribute";
			for (int i =0; i < upgrade.Length; i ++)
			{
				upgrade[i].text = upgradeName1;
			}
			NGUITools.SetActive(panel,false);
			NGUITools.SetActive(panel1,true);
			
			for (int i =0;i < attributeName.Length; i++)
			{
				typeName[i].text = attributeName[i];
			}
			// ChangeSprite picks the level-dependent sprites for slots 0 and 1; slots 2 to 5 are
			// fixed here.
			ChangeSprite();
			typeSprite[3].spriteName = "UI_Shop_Attribute_FireRate";
			typeSprite[4].spriteName = "UI_Shop_Attribute_TurretSpeed";
			typeSprite[5].spriteName = "UI_Shop_Attribute_CoinMagnet";
			typeSprite[2].spriteName = "UI_Shop_Attribute_Tank0"+(PlayerManager.currentTank+1)+"_MovementSpeed";
		}else if(selectType == 1)
		{
			typeBack.spriteName = "Button_Shop_Prop";
			for (int i =0; i < upgrade.Length; i ++)
			{
				upgrade[i].text = upgradeName2;
			}
			NGUITools.SetActive(panel,false);
			NGUITools.SetActive(panel1,false);
			
			// Writes one typeName label per entry in propName, so typeName needs at least as many
			// labels as that array.
			for (int i =0;i < propName.Length; i++)
			{
				typeName[i].text = propName[i];
			}
			typeSprite[0].spriteName = "UI_Shop_Prop_Tank0"+(PlayerManager.currentTank+1)+"_Bomb";
			typeSprite[1].spriteName = "Button_MaxFirePower_Enable";
			typeSprite[2].spriteName = "UI_Shop_Prop_Tank0"+(PlayerManager.currentTank+1)+"_God";
			typeSprite[3].spriteName = "UI_Shop_Attribute_CoinMagnet";
		}
		// Each redraw returns the highlight to the first slot.
		selectIco = 0;
		ChangeLevel();
		ChangeShowInfo();
	}



	/// <summary>
	/// Highlights the iconBack entry at selectIco and shows the name, tip and picture of that slot.
	/// </summary>
	void ChangeShowInfo()
	{
		for (int i =0; i < iconBack.Length;i ++)
		{
			if(i == selectIco)
			{
				iconBack[i].spriteName = "Button_Shop_icon_Background02";
			}else
			{
				iconBack[i].spriteName = "Button_Shop_icon_Background01";
			}
		}
		if(selectType == 0)
		{
			showInfo[0].text = attributeName[selectIco];
			showInfo[1].text = attributeTip[selectIco];
			// The first two attribute slots show the showObj1 texture; the others switch to the
			// showObj2 sprite.
			if(selectIco <= 1)
			{
				showObj1.enabled = true;
				showObj2.enabled = false;
			}else
			{
				showObj1.enabled = false;
				showObj2.enabled = true;
				showObj2.spriteName = attributeShow[selectIco];
			}
		}else if(selectType == 1)
		{
			showInfo[0].text = propName[selectIco];
			showInfo[1].text = propTip[selectIco];
			showObj1.enabled = false;
			showObj2.enabled = true;
			showObj2.spriteName = propShow[selectIco];
		}
	}

	/// <summary>
	/// Active only in attribute mode; UpdateType turns it off for props.
	/// </summary>
	public GameObject panel1;
	/// <summary>
	/// Highlighted slot: 0 to 5 in attribute mode and 0 to 3 in prop mode. It indexes the text and
	/// sprite arrays.
	/// </summary>
	int selectIco;
	public GameObject[] showTank;
	GameObject currentShowTank;
	public UISprite[] iconBack;

	/// <summary>
	/// Instantiates one preview model per showTankPrefab entry into showTankList. It returns at
	/// once if the list already holds more than one model.
	/// </summary>
	void InitShowTank()
	{
		if(showTankList.Count > 1)
		{
			return ;
		}
		for(int i = 0;i < showTankList.Count; i++ )
		{
			if(showTankList[i])
			{
				Destroy(showTankList[i]);
			}
		}
		for(int i = 0;i < showTankPrefab.Length; i++ )
		{
			showTankList.Add(Instantiate(showTankPrefab[i]) as GameObject);
		}
	}

	/// <summary>
	/// Attribute mode prints each level out of 10 and the cost of the next level from the matching
	/// table. Prop mode prints fixed pack sizes and prices.
	/// </summary>
	void ChangeLevel()
	{
		if(selectType == 0)
		{
			currentLevel[0].text = PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel.ToString()+"/10";
			currentLevel[1].text = PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel.ToString()+"/10";
			currentLevel[2].text = PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel.ToString()+"/10";
			currentLevel[3].text = PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel.ToString()+"/10";
			currentLevel[4].text = PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel.ToString()+"/10";
			currentLevel[5].text = PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel.ToString()+"/10";
			// A level of 10 reads the final 0 entry, so maxed attributes show a cost of 0.
			costGold[0].text = weaponsSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel].ToString();
			costGold[1].text = armorSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel].ToString();
			costGold[2].text = moveSpeedSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel].ToString();
			costGold[3].text = attackSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel].ToString();
			costGold[4].text = turretSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel].ToString();
			costGold[5].text = propsAdsorptionMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel].ToString();
		}else if(selectType == 1)
		{
			// These pack sizes match what UpgradeButton adds: 12 bombs, 2 skills, 1 god item and
			// 10 coin magnets.
			currentLevel[0].text = "X 12";
			currentLevel[1].text = "X 2";
			currentLevel[2].text = "X 1";
			currentLevel[3].text = "X 10";
			currentLevel[4].text = string.Empty;
			costGold[0].text = "" +bombMoney.ToString();
			costGold[1].text = "" +skillMoney.ToString();
			costGold[2].text = "" +godMoney.ToString();
			costGold[3].text = "" +coinMagnetMoney.ToString();
		}

	}
	/// <summary>
	/// Refreshes the gold display every frame, so purchases need no explicit gold redraw here.
	/// </summary>
	void Update()
	{
		goldNum.text=PlayerManager.playerGoldNum.ToString ();
		TipGold ();
	}

	/// <summary>
	/// Picks the firepower and armor sprites from the level divided by 3, plus 1. For example,
	/// levels 0 to 2 give 01, 3 to 5 give 02, 6 to 8 give 03, and 9 or 10 give 04. Tank index 2
	/// always uses its 01 sprites.
	/// </summary>
	void ChangeSprite()
	{
		if(PlayerManager.currentTank == 2)
		{
			typeSprite[0].spriteName = "UI_Shop_Attribute_Tank03_FirePower01";
			typeSprite[1].spriteName = "UI_Shop_Attribute_Tank03_Armor01";
		}else
		{
			typeSprite[0].spriteName = "UI_Shop_Attribute_Tank0"+(PlayerManager.currentTank+1)+"_FirePower0"+(PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel/3+1);
			typeSprite[1].spriteName = "UI_Shop_Attribute_Tank0"+(PlayerManager.currentTank+1)+"_Armor0"+(PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel/3+1);
		}
	}

	/// <summary>
	/// Selects a grid slot. The sender's name must be a plain integer such as "3", because
	/// int.Parse throws on any other text.
	/// </summary>
	void IconBackButton(GameObject obj)
	{
		if(isClickButton)
		{
			return ;
		}
		selectIco = int.Parse (obj.name);
		ChangeShowInfo();
	}

	/// <summary>
	/// UpdateType also resets selectIco to 0 and repeats the level refresh.
	/// </summary>
	void BuyChange()
	{
		ChangeLevel ();
		ChangeSprite ();
		UpdateType ();
	}

	/// <summary>
	/// Handles the six grid buttons. In attribute mode, each raises one level of the current tank
	/// up to 10; in prop mode, it buys a fixed pack.
	/// </summary>
	void UpgradeButton(GameObject obj)
	{
		if(isClickButton)
		{
			return ;
		}
		switch(obj.name)
		{
		case "UpgradeButton1":
			if(selectType == 0)
			{
				// At level 10 the click is ignored and the detail view is left unchanged.
				if(PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel >= 10)
				{
					
					return ;
				}
				// On a true result from LessenGold the level rises. On a false result, the gold
				// tip is shown for about 100 frames and the add-gold prompt opens.
				if(PlayerManager.LessenGold(weaponsSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel]))
				{
					PlayerManager.playerAttribute[PlayerManager.currentTank].weaponsLevel ++;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
				// Redraws the levels, costs and sprites, since both may have changed.
				ChangeLevel();
				ChangeSprite();
			}else if(selectType == 1)
			{
				// Adds 12, matching the "X 12" label that ChangeLevel writes.
				if(PlayerManager.LessenGold(bombMoney))
				{
					UIManager.BombNum+=12;
				}
				else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}

			}
			// Moves the highlight to the clicked slot so the ChangeShowInfo call at the end
			// describes it.
			selectIco = 0;
			break;
		case "UpgradeButton2":
			if(selectType == 0)
			{
				if(PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel >= 10)
				{
					
					return ;
				}
				if(PlayerManager.LessenGold(armorSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel]))
				{
					PlayerManager.playerAttribute[PlayerManager.currentTank].ArmorLevel ++;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
				ChangeLevel();
				ChangeSprite();
			}else if(selectType == 1)
			{
				if(PlayerManager.LessenGold(skillMoney))
				{
					UIManager.SkillNum+=2;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
			}
			selectIco = 1;
			break;
		case "UpgradeButton3":
			if(selectType == 0)
			{
				if(PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel >= 10)
				{
					
					return ;
				}
				if(PlayerManager.LessenGold(moveSpeedSpendMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel]))
				{
					PlayerManager.playerAttribute[PlayerManager.currentTank].moveSpeedLevel ++;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
				ChangeLevel();
				ChangeSprite();
			}else if(selectType == 1)
			{
				
				if(PlayerManager.LessenGold(godMoney))
				{
						UIManager.GodNum++;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
			}
			selectIco = 2;
			break;
		case "UpgradeButton4":
			if(selectType == 0)
			{
				if(PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel >= 10)
				{
					
					return ;
				}
				if(PlayerManager.LessenGold(attackSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel]))
				{
					PlayerManager.playerAttribute[PlayerManager.currentTank].attackSpeedLevel ++;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
				ChangeLevel();
				ChangeSprite();
			}else if(selectType == 1)
			{
				
				if(PlayerManager.LessenGold(coinMagnetMoney))
				{
					UIManager.CoinMagnetNum+=10;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
			}
			selectIco = 3;
			break;
		case "UpgradeButton5":
			if(selectType == 0)
			{
				if(PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel >= 10)
				{
					
					return ;
				}
				if(PlayerManager.LessenGold(turretSpeedMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel]))
				{
					PlayerManager.playerAttribute[PlayerManager.currentTank].turretSpeedLevel ++;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
				ChangeLevel();
				ChangeSprite();
			}else if(selectType == 1)
			{
				//无可以购买的道具
				return;
			}
			selectIco = 4;
			break;
		case "UpgradeButton6":
			if(selectType == 0)
			{
				if(PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel >= 10)
				{
					
					return ;
				}
				if(PlayerManager.LessenGold(propsAdsorptionMoney[PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel]))
				{
					PlayerManager.playerAttribute[PlayerManager.currentTank].propsAdsorptionLevel ++;
				}else
				{
					tipTime = 10;
					UIManager.UIManagerScript.ShowAddGold();
				}
				ChangeLevel();
				ChangeSprite();
			}else if(selectType == 1)
			{
				return;
			}
			selectIco = 5;
			break;
		}
		// Reached for every click except the early returns for maxed levels and empty prop slots.
		ChangeShowInfo();
	}
	#endregion
	


	/// <summary>
	/// Shows the tank panel for showPanelType 0 and the prop panel for 1; a missing panel is
	/// skipped.
	/// </summary>
	void UpdateShowPanel(){
		if(tankShowPanel)
		{
			tankShowPanel.SetActive(showPanelType == 0);
		}
		if(propShowPanel)
		{
			propShowPanel.SetActive(showPanelType == 1);
		}
	}
	#region 坦克
	public GameObject propShowPanel;
	public GameObject tankShowPanel;

	public GameObject[] showTankPrefab;
	public UILabel infoTankNameLabel;
	public UILabel[] infoTankLevelLabel;
	public UISprite[] infoTankLevelBar;
	/// <summary>
	/// Preview models created from showTankPrefab, owned by this component and destroyed in
	/// OnDestroyTank.
	/// </summary>
	List<GameObject> showTankList = new List<GameObject>();
	public List<GameObject> selectTankList = new List<GameObject>();
	public List<GameObject> lockTankList = new List<GameObject>();
	public List<UILabel> unlockTankPayList = new List<UILabel>();
	public List<UILabel> tankNameList = new List<UILabel>();
	/// <summary>
	/// Tank highlighted in the tank panel. It can differ from PlayerManager.currentTank until
	/// ChangeTankPage copies it over.
	/// </summary>
	int selectTankIndex;
	public GameObject unlockButton;
	public GameObject upgradeButton;
	/// <summary>
	/// Starts the highlight on the tank currently in use, then draws the prices, names, frame and
	/// stats.
	/// </summary>
	void SetTank()
	{
		selectTankIndex = PlayerManager.currentTank;
		InitShowTank();
		ShowTankPreview();
		ShowSelectTank();
	}
	void OnDestroyTank()
	{
		for(int i = 0;i < showTankList.Count; i++ )
		{
			if(showTankList[i])
			{
				Destroy(showTankList[i]);
			}
		}
	}
	/// <summary>
	/// Takes the last two characters of the sender's name as the tank index; "Tank01" gives 1. A
	/// name that does not parse gives 0. PlayerManager.currentTank is not changed.
	/// </summary>
	void SelectPlayTank(GameObject obj)
	{
		string indexStr = obj.name.Substring(obj.name.Length-2);
		int index = 0;
		int.TryParse(indexStr,out index);
		selectTankIndex = index;
		ShowSelectTank();
		Debug.Log(selectTankIndex);
		Debug.Log(PlayerManager.currentTank);
	}
	/// <summary>
	/// 点击坦克图标立即切换坦克
	/// </summary>
	void ChangeTankPage()
	{
		// Commits the highlighted tank as the one in use, which every attribute method in this
		// file reads.
		PlayerManager.currentTank = selectTankIndex;
		ShowTankPreview();
		ShowSelectTank();
	}
	/// <summary>
	/// 显示索引选择框
	/// </summary>
	void ShowSelectTank()
	{
		// Activates only the frame whose index equals selectTankIndex.
		for(int i = 0;i < selectTankList.Count; i++ )
		{
			if(i == selectTankIndex)
			{
				selectTankList[i].SetActive(true);
			}else
			{
				selectTankList[i].SetActive(false);
			}
		}
		
		if(unlockButton)
		{
			// A UIManager.tank value of 1 shows the upgrade button; any other value shows the
			// unlock button.
			unlockButton.SetActive (UIManager.tank[selectTankIndex] != 1);
		}
		if(upgradeButton)
		{
			upgradeButton.SetActive(UIManager.tank[selectTankIndex] == 1);
		}
		
		if(infoTankNameLabel && PlayerManager.currentTank < Global.playerTankName.Length)
		{
			infoTankNameLabel.text = Global.playerTankName[selectTankIndex];
		}
		//更新属性值
		infoTankLevelLabel[0].text = PlayerManager.playerAttribute[selectTankIndex].weaponsLevel.ToString()+"/10";
		infoTankLevelLabel[1].text = PlayerManager.playerAttribute[selectTankIndex].ArmorLevel.ToString()+"/10";
		infoTankLevelLabel[2].text = PlayerManager.playerAttribute[selectTankIndex].moveSpeedLevel.ToString()+"/10";
		infoTankLevelLabel[3].text = PlayerManager.playerAttribute[selectTankIndex].attackSpeedLevel.ToString()+"/10";
		infoTankLevelLabel[4].text = PlayerManager.playerAttribute[selectTankIndex].turretSpeedLevel.ToString()+"/10";
		// Each level fills a tenth of the bar; for example, level 7 gives 0.7 and level 10 fills
		// it.
		infoTankLevelBar[0].fillAmount = PlayerManager.playerAttribute[selectTankIndex].weaponsLevel*0.1f;
		infoTankLevelBar[1].fillAmount = PlayerManager.playerAttribute[selectTankIndex].ArmorLevel*0.1f;
		infoTankLevelBar[2].fillAmount = PlayerManager.playerAttribute[selectTankIndex].moveSpeedLevel*0.1f;
		infoTankLevelBar[3].fillAmount = PlayerManager.playerAttribute[selectTankIndex].attackSpeedLevel*0.1f;
		infoTankLevelBar[4].fillAmount = PlayerManager.playerAttribute[selectTankIndex].turretSpeedLevel*0.1f;
	}
	
	/// <summary>
	/// Writes unlock prices for tanks whose UIManager.tank entry is 0 and blanks the label for all
	/// others, then sets fixed names for slots 0 to 2.
	/// </summary>
	void ShowTankPreview()
	{
		for(int i = 0;i < unlockTankPayList.Count;i++)
		{
			if(i < Global.unlockTankPay.Length
				&& i < UIManager.tank.Length 
				&& UIManager.tank[i] == 0)
			{
				unlockTankPayList[i].text = Global.unlockTankPay[i].ToString()+"元";
			}else
			{
				unlockTankPayList[i].text = string.Empty;
			}
		}
		for(int i = 0;i < tankNameList.Count;i++)
		{
			if(tankNameList[i])
			{
				if(i == 0)
				{
					tankNameList[i].text = "天启";
				}else if(i == 1)
				{
					tankNameList[i].text = "雷神";
				}else if(i == 2)
				{
					tankNameList[i].text = "赤色风暴";
				}
			}
		}
	}
	#endregion
	#region 道具

	public UILabel goldLabel;
	public List<UILabel> propBuyCountLabelList = new List<UILabel>();
	public List<UISprite> propSpriteList = new List<UISprite>();
	public List<UILabel> propNameLabelList = new List<UILabel>();
	public List<UILabel> propCastLabelList = new List<UILabel>();
	public List<UISprite> propCastSpriteList = new List<UISprite>();
	public UILabel propInfoLabel;
	public UILabel propInfoNameLabel;
	int selectProp = 1;
	public List<GameObject> propHighRectList = new List<GameObject>();
	

	/// <summary>
	/// Fills the prop list's names, prices and pack counts, skipping any index that a list or array
	/// lacks. It then draws the highlight and the gold label.
	/// </summary>
	void SetProp()
	{
		for(int i =0;i < 5;i++)//5个道具位置，但是道具只显示4个
		{
			if(i < propNameLabelList.Count && i < propName.Length)
			{
				propNameLabelList[i].text = propName[i];
			}
			if(i < propCastLabelList.Count)
			{
				// The prices here must follow the same slot order as BuyProp: doubleFire,
				// superBomb, coinMagnetMoney, thunderGod.
				if(i == 0)
				{
					propCastLabelList[i].text = doubleFire.ToString();
				}else if(i == 1)
				{
					propCastLabelList[i].text = superBomb.ToString();
				}else if(i == 2)
				{
					propCastLabelList[i].text = coinMagnetMoney.ToString();
				}else if(i == 3)
				{
					propCastLabelList[i].text = thunderGod.ToString();
				}
			}
			if(i < propBuyCountLabelList.Count && i < propNum.Length)
			{
				propBuyCountLabelList[i].text = "X"+propNum[i].ToString();
			}
		}
		SetSelectPropHighLight();
		RefrushGold();
	}
	/// <summary>
	/// Reads a 1-based prop number from the last two characters of the sender's name; "Prop03"
	/// selects slot 3.
	/// </summary>
	void SelectProp(GameObject obj)
	{
		string indexStr = obj.name.Substring(obj.name.Length-2);
		int index = 0;
		int.TryParse(indexStr,out index);
		selectProp = index;
		SetSelectPropHighLight();
	}
	
	/// <summary>
	/// Converts the 1-based selectProp to a list index by subtracting 1; for example, selectProp 3
	/// lights propHighRectList[2] and shows propTip[2].
	/// </summary>
	void SetSelectPropHighLight()
	{
		for(int i = 0;i < propHighRectList.Count; i++ )
		{
			if(i == selectProp-1)
			{
				propHighRectList[i].SetActive(true);
			}else
			{
				propHighRectList[i].SetActive(false);
			}
		}
		
		if(propInfoLabel && selectProp-1 < propTip.Length)
		{
			propInfoLabel.text = propTip[selectProp-1];
		}
		if(propInfoNameLabel && selectProp-1 < propName.Length)
		{
			propInfoNameLabel.text = propName[selectProp-1];
		}
	}
	
	/// <summary>
	/// Charges for the selected prop and adds its pack to the matching UIManager count. Slots 1 to
	/// 4 give 5, 3, 5 and 2, the same figures SetProp prints.
	/// </summary>
	void BuyProp()
	{
		switch(selectProp)
		{
		case 1:
			if(PlayerManager.LessenGold(doubleFire))
			{
				UIManager.doubleFireNum+=5;
			}else{
				// On a false result from LessenGold, this opens the GoldPush menu rather than the
				// tip used by UpgradeButton.
				UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
			}
			break;
		case 2:
			if(PlayerManager.LessenGold(superBomb))
			{
				UIManager.superBombNum+=3;
			}else{
				UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
			}
			break;
		case 3:
			if(PlayerManager.LessenGold(coinMagnetMoney))
			{
				UIManager.CoinMagnetNum+=5;
			}else{
				UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
			}
			break;
		case 4:
			if(PlayerManager.LessenGold(thunderGod))
			{
				UIManager.thunderGodNum+=2;
			}else{
				UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GoldPush);
			}
			break;
		}
		// Runs after every branch, so the label reflects the gold whether or not the purchase went
		// through.
		RefrushGold();
	}

	/// <summary>
	/// Copies PlayerManager.playerGoldNum to goldLabel when that label is assigned.
	/// </summary>
	public void RefrushGold()
	{
		if(goldLabel)
		{
			goldLabel.text = PlayerManager.playerGoldNum.ToString();
		}
	}
	#endregion
}
