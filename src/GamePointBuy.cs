using UnityEngine;

/// <summary>
/// Runs a game-point purchase panel and freezes game time when the panel opens from the main menu.
/// A Return click or a completed purchase toggles the panel's tweens, and AnimateFinished destroys
/// the panel when a Return animation ends. isClickButton blocks further clicks while the tweens
/// play.
/// </summary>
public class GamePointBuy : MonoBehaviour 
{
	public UITweener[] tweenTrans;
	private bool isClickButton = false;	//是否点击了按钮
	private string buttonName = "";

	// Use this for initialization
	void Start () 
	{
		if(UIManager.gameState == UIManager.GameState.MainMenu)
		{
			// timeScale 0 halts scaled time while the panel is open over the main menu.
			Time.timeScale = 0f;
		}
	}

	private void PlayAnimate()
	{
		// Set before toggling so no click is accepted until AnimateFinished clears it.
		isClickButton = true;
		for(int i = 0; i < tweenTrans.Length; ++i)
		{
			tweenTrans[i].Toggle();
		}
	}
	
	/// <summary>
	/// 页面动画结束回调
	/// </summary>
	public void AnimateFinished()
	{
		switch(buttonName)
		{
		case "Return":
			NGUITools.Destroy(this.gameObject);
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
	private void ButtonMessage(GameObject obj)
	{
		if(isClickButton)
		{
			return;
		}
		buttonName = obj.name;
		switch(obj.name)
		{
		case "Return":
			PlayAnimate();
			break;
		case "Buy":
			break;
		}
	}

	private void BuyGamePointPush()
	{
		// Passes purchase id 14 and this object to MMSDK.Buy.
		MMSDK.Buy(14,this.gameObject);
	}

	private void BuyChange()
	{
		// Sets Return so that the end of the tween triggered next destroys the panel, then asks
		// UIManager to refresh.
		buttonName = "Return";
		
		PlayAnimate();

		UIManager.UIManagerScript.RefrushGamePointPushCallback();
	}
}
