/*
 * Runs the end-of-game card-flip reward screen as a frame-driven state machine over CARD_STATE.
 * Start saves data and calls SetCardRewardInfo, which splits Global.gameOverCardGold into five
 * random shares and enters CARDS_POPCARD. Update then walks through timed display, a flip to the
 * backs, shuffle and deal tweens, a wait for a click, the reveal, reward collection and a flip of
 * the remaining cards. The shared lapsedTime times each phase, while public callbacks such as
 * ShuffleCardOver, DealCardOver and PlayerEnterReward set the flags that Update polls. Button
 * presses are serialized through buttonName.
 */
using UnityEngine;
using System.Collections.Generic;


public class FlopCard : MonoBehaviour 
{
	/// <summary>
	/// Starts as "init" so that the first AnimateFinished marks the pop-in as done, and so that
	/// ButtonMessage ignores clicks until that callback clears it.
	/// </summary>
	private string buttonName = "init";

	//翻牌UI
	public UITweener tweenTrans;		//控制翻牌界面动画
	private bool isClickButton = false;	//是否点击了按钮
	private AsyncOperation async = null;

	private int waveNum = 0;	//当前取到的第几波数

	/// <summary>
	/// Update walks these states in numeric order; DEFAULT is left by SetCardRewardInfo, WAITPLAYER
	/// by ClickCardAction, and END is never left.
	/// </summary>
	private enum CARD_STATE
	{
		CARDS_DEFAULT			= 0x00,	//缺省状态
		CARDS_POPCARD			= 0x01,	//开始弹出卡牌状态
		CARDS_SHOWCARDTIME		= 0x02,	//弹出卡牌后静止显示的时间
		CARDS_TURNOVER			= 0x03, //卡牌背面翻转向上状态
		CARDS_SHUFFLE			= 0x04,	//卡牌洗牌状态
		CARDS_BACKCARDTIME		= 0x05, //洗牌动画结束后静止一段时间
		CARDS_DEALCARD			= 0x06, //发牌状态
		CARDS_WAITPLAYER	    = 0x07, //等待玩家点击
		CARDS_SHOWPLAYERCLICK	= 0x08, //展示玩家点击的卡牌
		CARDS_WAITPLAYERENTER	= 0x09, //等待玩家点击确认领取奖励
		CARDS_SHOWALLCARD		= 0x0A, //展示其他卡牌
		CARDS_END				= 0x0B	//翻牌结束等待购买
	};

	private bool isPopPageOver = false;	//弹出翻牌界面是否动画结束

	public GameObject buyAllButton;	//全部买下的按钮
	public AudioClip shuffleEffect;	//洗牌音效
	public AudioClip showCardEffect;//翻牌音效

	private CARD_STATE cardState = CARD_STATE.CARDS_DEFAULT;
	/// <summary>
	/// Shared phase timer; each timed phase starts from 0 because the transition into it resets the
	/// timer, or, for the first phase, because nothing has incremented it yet.
	/// </summary>
	private float lapsedTime = 0f;
	/// <summary>
	/// The flip, shuffle and deal loops touch indexes 0 to 5 only and skip entries past a list's
	/// end or null.
	/// </summary>
	public List<GameObject> cardRootList = new List<GameObject>();	//6张牌的根节点
	public List<UILabel> cardGoldLabelList = new List<UILabel>();		//每张牌正面的显示方式
	public List<GameObject> cardBackList = new List<GameObject>();	//6张牌的牌背
	public List<GameObject> cardFrondList = new List<GameObject>();	//6张牌的正面
	/// <summary>
	/// Holds five values, so a sixth card's label keeps whatever text it already had.
	/// </summary>
	private List<int> randomGoldList = new List<int>();				//随机的价格
	private bool shuffleCardOver = false;
	private bool dealCardOver = false;

	public GameObject totalRewardInfo;	//显示玩家获得总金币的Label
	//卡牌翻转相关
	#region 卡牌翻转参数
	private float showCardTime = 1.0f;		//卡牌弹出后，静止显示的时间。
	private float turnOverTime = 0.5f;		//卡牌背面翻转向上需要的时间
	/// <summary>
	/// One-shot flag: the back/face swap at mid-flip happens once, and because the flag is never
	/// reset, this flip runs only once per instance.
	/// </summary>
	private bool isTurnOver = true;			//展示的背面是否已经调整正确

	//旋转的四元数--这里仅仅表现为Y轴旋转
	private Quaternion originRotate = Quaternion.Euler(0f, 0f, 0f);
	/// <summary>
	/// ClickCardAction swaps originRotate and targetRotate, so the later reveal flips turn from 180
	/// back to 0 degrees.
	/// </summary>
	private Quaternion targetRotate = Quaternion.Euler(0f, 180f, 0f);
	#endregion

	private float backCardTime = 0.5f;	//洗牌动画结束后，静止显示的时间

	#region 点击卡牌相关
	public GameObject rewardCardRoot;	//玩家获得的卡牌root
	public UISprite rewardCardItem;		//玩家获得的卡牌
	public UILabel reardCardCountLabel;	//玩家翻出牌的金币数量
	private bool isEnterReward = false;	//玩家是否点击领取了奖励
	/// <summary>
	/// Set by ClickCardAction to 0 or 1; PlayerEnterReward indexes randomGoldList with it, so it
	/// must not be called before a click.
	/// </summary>
	private int playerClickIndex = -1;	//玩家点击的卡牌下标
	private float showPlayerCardOverTime = 0.5f;	//翻转向玩家下标卡牌背面所用时间
	private bool isShowPlayerCardOver = true;		//翻转向玩家下标卡牌背面是否已经结束
	#endregion

	#region 展示所有卡牌信息
	public GameObject showPushBuyRoot;	//领取奖励后，显示弹出价格界面
	private float showAllCardOverTime = 0.5f;	//翻转所有卡牌到正面所需要的时间
	private bool isShowAllCardOver = true;		//翻转所有卡牌到正面是否就位
	#endregion

	#region 购买所有物品的二次提示
	public GameObject buyAllTipsRoot;	//购买全部提示框
	public UILabel buyAllTipsLabel;		//购买全部提示框label
	public UILabel buyAllTipsLabel02;	//购买全部提示框label2
	public UILabel buyAllTipsLabel03;	//购买全部提示框label3
	#endregion

	#region 特效相关
	public GameObject selectCardFlash;		//选中卡片闪光效果--需要挪动位置
	#endregion

	void OnDestroy() 
	{
		async = null;
	}
	void Start()
	{
		// SetCardRewardInfo below also moves the state out of CARDS_DEFAULT, where Update does
		// nothing.
		UIManager.SaveData();
		waveNum = NPCManager.currentWaveNum;
		//获取将要展示的数据
		SetCardRewardInfo();
	}

	/// <summary>
	/// 页面动画结束回调
	/// </summary>
	void AnimateFinished()
	{
		// buttonName gives the finished tween its meaning: "Return" closes the screen and "init"
		// marks the opening tween done so CARDS_POPCARD can advance. Clearing it afterwards lets
		// ButtonMessage accept clicks again.
		switch(buttonName)
		{
		case "Return":
			NGUITools.Destroy(this.gameObject);
			break;
		case "Buy":
			break;
		case "init":
			isPopPageOver = true;
			break;
		default:
			break;
		}
		buttonName = string.Empty;
		isClickButton = false;
	}

	/// <summary>
	/// 按键回调
	/// </summary>
	/// <param name="obj"></param>
	void ButtonMessage(GameObject obj)
	{
		if(isClickButton)
		{
			return;
		}
		// Drops clicks while an earlier button's animation is pending, including the initial
		// "init" before the pop-in finishes.
		if(buttonName != string.Empty)
		{
			return;
		}
		buttonName = obj.name;
		switch(buttonName)
		{
		//翻牌界面
		case "Return":
			// Return closes the screen only after the whole sequence has reached CARDS_END; before
			// that the name is cleared and the click is dropped.
			if(cardState == CARD_STATE.CARDS_END)
			{
				tweenTrans.Toggle();
			}
			else 
			{
				buttonName = string.Empty;
			}
			break;
		case "Buy":
			// Cleared at once because Buy starts no tween whose finish would clear it; this path
			// goes straight to purchase without the confirmation box.
			buttonName = string.Empty;
			//直接向Unity SDK交互
			BuyAllEnter();
			break;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		switch(cardState)
		{
		case CARD_STATE.CARDS_DEFAULT:
			break;
		case CARD_STATE.CARDS_POPCARD:
			if(isPopPageOver)
			{
				cardState = CARD_STATE.CARDS_SHOWCARDTIME;
			}
			break;
		case CARD_STATE.CARDS_SHOWCARDTIME:
			if(ShowCardTime())
			{
				lapsedTime = 0f;
				cardState = CARD_STATE.CARDS_TURNOVER;
			}
			break;
		case CARD_STATE.CARDS_TURNOVER:
			if(TurnOverCard())
			{
				cardState = CARD_STATE.CARDS_SHUFFLE;
				// ShuffleCard only starts the tweens; shuffleCardOver is set later when
				// ShuffleCardOver is called.
				ShuffleCard();

				if(shuffleEffect)
					NGUITools.PlaySound(shuffleEffect);
			}
			break;
		case CARD_STATE.CARDS_SHUFFLE:
			if(shuffleCardOver)
			{
				lapsedTime = 0f;
				cardState = CARD_STATE.CARDS_BACKCARDTIME;
			}
			break;
		case CARD_STATE.CARDS_BACKCARDTIME:
			if(BackCardTime())
			{
				// DealCard plays the same position tweens in reverse, returning the cards to their
				// starting spots.
				DealCard();
				cardState = CARD_STATE.CARDS_DEALCARD;
				if(shuffleEffect)
					NGUITools.PlaySound(shuffleEffect);
			}
			break;
		case CARD_STATE.CARDS_DEALCARD:
			if(dealCardOver)
			{
				cardState = CARD_STATE.CARDS_WAITPLAYER;
			}
			break;
		case CARD_STATE.CARDS_WAITPLAYER:
			break;
		case CARD_STATE.CARDS_SHOWPLAYERCLICK:
			if(ShowPlayerClick())
			{
				lapsedTime = 0f;
				cardState = CARD_STATE.CARDS_WAITPLAYERENTER;
				if(rewardCardRoot)
				{
					rewardCardRoot.SetActive(true);
				}

				ShowSelectCardFlash();
			}
			break;
		case CARD_STATE.CARDS_WAITPLAYERENTER:
			if(isEnterReward)
			{
				cardState = CARD_STATE.CARDS_SHOWALLCARD;
			}
			break;
		case CARD_STATE.CARDS_SHOWALLCARD:
			if(ShowAllCard())
			{
				cardState = CARD_STATE.CARDS_END;
				if(buyAllButton)
				{
					buyAllButton.SetActive(true);
				}
				if(totalRewardInfo)
				{
					totalRewardInfo.SetActive(true);
				}
			}
			break;
		}
	}

	/// <summary>
	/// 设置本次翻牌的价格
	/// </summary>
	private void SetCardRewardInfo()
	{
		// Example with gold = 10000: the four draws fall within 50–100, 100–200, 150–170 and
		// 2800–3000, and gold6 takes the rest, e.g. 10000 − 75 − 150 − 160 − 2900 = 6715. The five
		// values therefore always sum to gold, while the int casts truncate each draw.
		int gold = Global.gameOverCardGold;//获取游戏最开始随机的金币数量
		//根据假定的配比，获取每次翻牌结果的数值
		randomGoldList.Clear();
		int gold1 = (int)Random.Range(gold * 0.005f, gold * 0.01f);
		int gold2 = (int)Random.Range(gold * 0.01f, gold * 0.02f);
		int gold3 = (int)Random.Range(gold * 0.015f, gold * 0.017f);
		int gold4 = (int)Random.Range(gold * 0.28f, gold * 0.3f);

		int gold6 = gold - gold1 - gold2 - gold3 - gold4;


		randomGoldList.Add(gold1);
		randomGoldList.Add(gold2);
		randomGoldList.Add(gold3);
		randomGoldList.Add(gold4);
		randomGoldList.Add(gold6);

		// Cards start face up, with backs hidden and the faces showing their values.
		for(int i = 0; i < cardBackList.Count; i++)
		{
			if(cardBackList[i])
				cardBackList[i].SetActive(false);
		}
		for(int i = 0; i < cardFrondList.Count; i++)
		{
			if(cardFrondList[i])
				cardFrondList[i].SetActive(true);
		}
		for(int i = 0; i < cardGoldLabelList.Count && i < randomGoldList.Count; i++)
		{
			if(cardGoldLabelList[i])
				cardGoldLabelList[i].text = randomGoldList[i].ToString();
		}

		if(buyAllButton)
		{
			buyAllButton.SetActive(false);
		}
		cardState = CARD_STATE.CARDS_POPCARD;
	}

	/// <summary>
	/// 展示卡牌并静止一段时间
	/// </summary>
	/// <returns>是否已经显示完成确定的时间</returns>
	private bool ShowCardTime()
	{
		lapsedTime += Time.deltaTime;
		if(lapsedTime > showCardTime)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 翻转卡牌背面向上
	/// </summary>
	/// <returns>是否已经翻转成功</returns>
	private bool TurnOverCard()
	{
		lapsedTime += Time.deltaTime;
		// At half the duration each card is edge-on at 90 degrees, so the faces are hidden and the
		// backs shown there, where the switch cannot be seen. With turnOverTime 0.5 the switch
		// happens after 0.25 s.
		if(isTurnOver && (lapsedTime > (turnOverTime * 0.5f)))
		{
			isTurnOver = false;
			for(int i = 0; i < 6; i ++)
			{
				if(i < cardBackList.Count && cardBackList[i])
				{
					cardBackList[i].SetActive(true);
				}
				if(i < cardFrondList.Count && cardFrondList[i])
				{
					cardFrondList[i].SetActive(false);
				}
			}
		}
		// Past the duration the rotation is pinned to the target with value 1 before the method
		// reports completion.
		if(lapsedTime > turnOverTime)
		{
			RotateCard(1);
			return true;
		}
		else 
		{
			RotateCard(lapsedTime / turnOverTime);
			return false;
		}
	}

	/// <summary>
	/// 旋转当前牌角度
	/// </summary>
	private void RotateCard(float value)
	{
		// value runs from 0 to 1 and is applied identically to the back and the face of each card,
		// so the two stay aligned.
		for(int i = 0; i < 6; i ++)
		{
			if(i < cardBackList.Count && cardBackList[i])
			{
				cardBackList[i].transform.rotation = Quaternion.Lerp(originRotate, targetRotate, value);
			}
			if(i < cardFrondList.Count && cardFrondList[i])
			{
				cardFrondList[i].transform.rotation = Quaternion.Lerp(originRotate, targetRotate, value);
			}
		}
	}

	/// <summary>
	/// 洗牌
	/// </summary>
	private void ShuffleCard()
	{
		for(int i = 0; i < 6; i++)
		{
			if(i < cardRootList.Count && cardRootList[i] && cardRootList[i].GetComponent<TweenPosition>())
			{
				// ResetToBeginning makes the tween replay from its start position on each shuffle.
				cardRootList[i].GetComponent<TweenPosition>().ResetToBeginning();
				cardRootList[i].GetComponent<TweenPosition>().enabled = true;
			}
		}
	}
	public void ShuffleCardOver()
	{
		shuffleCardOver = true;
	}

	/// <summary>
	/// 洗牌后维持一段时间背面朝上
	/// </summary>
	/// <returns></returns>
	private bool BackCardTime()
	{
		lapsedTime += Time.deltaTime;
		if(lapsedTime > backCardTime)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 发牌
	/// </summary>
	private void DealCard()
	{
		for(int i = 0; i < 6; i++)
		{
			if(i < cardRootList.Count && cardRootList[i] && cardRootList[i].GetComponent<TweenPosition>())
			{
				cardRootList[i].GetComponent<TweenPosition>().PlayReverse();
			}
		}
	}

	public void DealCardOver()
	{
		// Ignored outside CARDS_DEALCARD, so an early call cannot set the flag before dealing has
		// begun.
		if(cardState == CARD_STATE.CARDS_DEALCARD)
		{
			dealCardOver = true;
		}
	}

	/// <summary>
	/// 玩家点击指定的卡牌
	/// </summary>
	private void ClickCardAction(GameObject go)
	{
		// Only clicks made while waiting for the player count; in any other state the click has no
		// effect.
		if(cardState == CARD_STATE.CARDS_WAITPLAYER)
		{
			//玩家点击选中指定的卡牌
			string cardNumber = go.name.Substring(go.name.Length - 1);

			//选中的卡片索引
			int selectCardIndex = int.Parse(cardNumber);
			// Card names end in a 1-based digit, e.g. a name ending in 3 gives index 2; only the
			// last character is read, and a non-digit there makes int.Parse throw.
			selectCardIndex--;

			//选择随机的一个卡牌显示其内容
			playerClickIndex = Random.Range(0,2);
			//选中卡片位置
			if(selectCardFlash)
			{
				// The flash marker moves to the clicked card's position before the positions are
				// swapped.
				selectCardFlash.transform.localPosition = go.transform.localPosition;
			}
			//选中卡片信息与显示卡片替换
			if(selectCardIndex < cardRootList.Count && playerClickIndex < cardRootList.Count)
			{
				// Swaps the clicked card's position with the card at playerClickIndex, so the card
				// revealed under the click is always index 0 or 1 (integer Random.Range excludes
				// 2) and holds gold1 or gold2.
				Vector3 temp = cardRootList[selectCardIndex].transform.localPosition;
				cardRootList[selectCardIndex].transform.localPosition = cardRootList[playerClickIndex].transform.localPosition;
				cardRootList[playerClickIndex].transform.localPosition = temp;
			}
			cardState = CARD_STATE.CARDS_SHOWPLAYERCLICK;

			// The rotation direction is reversed so the reveal turns the card from its back (180)
			// to its face (0).
			originRotate = Quaternion.Euler(0f, 180f, 0f);
			targetRotate = Quaternion.Euler(0f, 0f, 0f);
			lapsedTime = 0f;

			if(reardCardCountLabel)
			{
				reardCardCountLabel.text = "金币X" + randomGoldList[playerClickIndex];
			}
			if(totalRewardInfo && totalRewardInfo.GetComponent<UILabel>())
			{
			}

			if(showCardEffect)
				NGUITools.PlaySound(showCardEffect);
		}
	}

	/// <summary>
	/// 展示玩家点击的卡牌
	/// </summary>
	/// <returns></returns>
	private bool ShowPlayerClick()
	{
		lapsedTime += Time.deltaTime;
		// Same mid-flip switch as TurnOverCard, but only for the chosen card.
		if(isShowPlayerCardOver && (lapsedTime > (showPlayerCardOverTime * 0.5f)))
		{
			isShowPlayerCardOver = false;

			if(playerClickIndex < cardBackList.Count && cardBackList[playerClickIndex])
			{
				cardBackList[playerClickIndex].SetActive(false);
			}
			if(playerClickIndex < cardFrondList.Count && cardFrondList[playerClickIndex])
			{
				cardFrondList[playerClickIndex].SetActive(true);
			}
		}
		if(lapsedTime > showPlayerCardOverTime)
		{
			RotatePlayerCard(playerClickIndex, 1);
			return true;
		}
		else 
		{
			RotatePlayerCard(playerClickIndex, lapsedTime / showPlayerCardOverTime);
			return false;
		}
	}

	/// <summary>
	/// 旋转玩家选择卡牌
	/// </summary>
	private void RotatePlayerCard(int cardIndex, float value)
	{
		if(cardIndex < cardBackList.Count && cardBackList[cardIndex])
		{
			cardBackList[cardIndex].transform.rotation = Quaternion.Lerp(originRotate, targetRotate, value);
		}
		if(cardIndex < cardFrondList.Count && cardFrondList[cardIndex])
		{
			cardFrondList[cardIndex].transform.rotation = Quaternion.Lerp(originRotate, targetRotate, value);
		}
	}

	/// <summary>
	/// 玩家点击领取奖励
	/// </summary>
	public void PlayerEnterReward()
	{
		// isEnterReward is set only when rewardCardRoot is assigned, and Update leaves
		// CARDS_WAITPLAYERENTER only on that flag; the gold is added either way.
		if(rewardCardRoot)
		{
			rewardCardRoot.SetActive(false);
			isEnterReward = true;
		}
		PlayerManager.AddGold(randomGoldList[playerClickIndex]);
		if(showPushBuyRoot)
		{
			showPushBuyRoot.SetActive(true);
		}
	}

	/// <summary>
	/// 展示所有卡牌
	/// </summary>
	/// <returns></returns>
	private bool ShowAllCard()
	{
		lapsedTime += Time.deltaTime;
		// Reveals every other card in the same way, skipping playerClickIndex because that card is
		// already face up.
		if(isShowAllCardOver && (lapsedTime > (showAllCardOverTime * 0.5f)))
		{
			isShowAllCardOver = false;
			for(int i = 0; i < 6; i++)
			{
				if(i != playerClickIndex)
				{
					if(i < cardBackList.Count && cardBackList[i])
					{
						cardBackList[i].SetActive(false);
					}
					if(i < cardFrondList.Count && cardFrondList[i])
					{
						cardFrondList[i].SetActive(true);
					}
				}
			}
		}
		if(lapsedTime > showAllCardOverTime)
		{
			for(int i = 0; i < 6; i++)
			{
				if(i != playerClickIndex)
				{
					RotatePlayerCard(i, 1);
				}
			}
			return true;
		}
		else 
		{
			for(int i = 0; i < 6; i++)
			{
				if(i != playerClickIndex)
				{
					RotatePlayerCard(i, lapsedTime / showAllCardOverTime);
				}
			}
			return false;
		}
	}

	/// <summary>
	/// 玩家花钱购买所有未展示的物品
	/// </summary>
	public void BuyAll()
	{
		// Only opens the confirmation box; the purchase starts from BuyAllTipsEnter.
		ShowBuyAllTips();
	}

	/// <summary>
	/// 购买所有物品
	/// </summary>
	private void BuyAllEnter()
	{
		// Passes purchase id 13 and this object to MMSDK.Buy.
		MMSDK.Buy(13,this.gameObject);
	}

	public void BuyChange()
	{	
		//不论购买成功还是失败，都直接开始
		GameObject temp = new GameObject();
		// A throwaway object named Return is fed through ButtonMessage to reuse its close logic,
		// then destroyed after 1 second. The close happens only in CARDS_END with no other button
		// pending.
		temp.name = "Return";
		ButtonMessage(temp);
		
		Destroy(temp,1);
	}

	#region 二次提示框相关
	/// <summary>
	/// 展示提示框
	/// </summary>
	private void ShowBuyAllTips()
	{
		if(buyAllTipsRoot)
		{
			buyAllTipsRoot.SetActive(true);
		}
	}
	public void BuyAllTipsEnter()
	{
		// Starts the purchase first, then hides the confirmation box.
		BuyAllEnter();
		BuyAllTipsConcel();
	}

	/// <summary>
	/// 关闭提示框
	/// </summary>
	private void BuyAllTipsConcel()
	{
		if(buyAllTipsRoot)
		{
			buyAllTipsRoot.SetActive(false);
		}
	}
	#endregion

	/// <summary>
	/// 展示选中卡牌的闪光效果
	/// </summary>
	private void ShowSelectCardFlash()
	{
		selectCardFlash.SetActive(true);
	}
}
