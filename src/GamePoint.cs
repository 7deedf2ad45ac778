/*
 * Shows UIManager.tankGamePoint against Global.gamePointMax as a fill bar and a label. The display
 * is refreshed on Start, on each BuyChange and once a minute from Update, and data is saved when
 * the object is destroyed.
 */
using UnityEngine;
using System;

public class GamePoint : MonoBehaviour 
{
	private TimeSpan timeSpan;	//2个Timer的间隔
	private float lapsedTime = 0f;	//两个Update帧之间的流逝时间
	public UISprite gamePointBar;	//进度条
	public UILabel gamePointLabel;	//人脸数值
	// Use this for initialization
	void Start () 
	{
		RefrushUI();
	}
	
	// Update is called once per frame
	void Update () {
		lapsedTime += Time.deltaTime;
		// Redraws once more than 60 seconds of frame time have accumulated, then restarts the
		// count.
		if(lapsedTime > 60f)
		{
			lapsedTime = 0f;
			RefrushUI();
		}
	}
	void OnDestroy()
	{
		UIManager.SaveData();
	}
	public void RefrushUI()
	{
		if(gamePointBar)
		{
			// The float casts avoid integer division: 30 of 50 gives 0.6 rather than 0.
			gamePointBar.fillAmount = (float)UIManager.tankGamePoint / (float)Global.gamePointMax;
		}
		if(gamePointLabel)
		{
			gamePointLabel.text = UIManager.tankGamePoint + "/" + Global.gamePointMax;
		}
	}

	private void BuyGamePoint()
	{
		UIManager.UIManagerScript.UpdateMenu(UIManager.UIState.GamePointBuy);
	}
	private void BuyChange()
	{
		RefrushUI();
	}
}
