/*
 * Shows an arrow sprite at the screen edge that points from the player toward this object whenever
 * the object projects outside the main camera's screen, and hides it otherwise. Start creates the
 * arrow under UIManager.SpecialEffect, OnDisable hides it, and OnDestroy removes it with this
 * component. Update converts main-camera screen points into UI-camera world space before computing
 * the angle and edge position.
 */
using UnityEngine;

public class Arrows : MonoBehaviour {
	public GameObject arrowSprite;
	private Vector3 coord01,coord02,uiScreen;
	private Transform thisTrans,arrowTrans;
	private float rad,deg;
	// Use this for initialization
	void Start () {
		// Top-right screen corner in UI-camera world space; its x and y serve as symmetric ±bounds
		// for clamping the arrow.
		uiScreen = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0));
		thisTrans = transform;
		arrowTrans = NGUITools.AddChild(UIManager.SpecialEffect,arrowSprite).transform;
		arrowTrans.gameObject.SetActiveRecursively(false);
	}
	
	void OnDestroy () {
		if(arrowTrans){
			Destroy(arrowTrans.gameObject);		
		}
	}
	
	void OnDisable () {
		if(arrowTrans){
			arrowTrans.gameObject.SetActiveRecursively(false);		
		}
	}
	
	void Update () {
		coord02 = UIManager.mainCamera.WorldToScreenPoint(thisTrans.position);
		if(coord02.x < 0 || coord02.x > Screen.width || coord02.y < 0 || coord02.y > Screen.height){
			if(arrowTrans)
				arrowTrans.gameObject.SetActiveRecursively(true);
			// coord01 is refreshed only while a player exists, otherwise the last player position
			// is reused.
			if(PlayerManager.playerTransform){
				coord01 = UIManager.mainCamera.WorldToScreenPoint(PlayerManager.playerTransform.position);
				coord01 = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(coord01);
			}
			coord02 = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(coord02);
			// Atan covers only -90..90 degrees, so 180 is added when the target lies left of the
			// player; e.g. offset (-1,-1) gives 45, then 225, pointing down-left.
			rad = Mathf.Atan((coord02.y-coord01.y)/(coord02.x-coord01.x));
			deg = rad*180/Mathf.PI;
			if(coord02.x-coord01.x<0)
				deg = deg + 180;
			arrowTrans.eulerAngles = new Vector3(0,0,deg+90);	
			float jXMin = Mathf.Clamp(coord02.x,-uiScreen.x,uiScreen.x);	
			float jYMin = Mathf.Clamp(coord02.y,-uiScreen.y,uiScreen.y);	
			// Each coordinate is derived along the player-to-target line through tan(rad), then
			// clamped to the UI bounds.
			arrowTrans.position = new Vector3(Mathf.Clamp((jYMin-coord01.y)/Mathf.Tan(rad)+coord01.x,-uiScreen.x,uiScreen.x),
											  Mathf.Clamp((jXMin-coord01.x)*Mathf.Tan(rad)+coord01.y,-uiScreen.y,uiScreen.y),
											  0);
		}
		else{
			if(arrowTrans)
				arrowTrans.gameObject.SetActiveRecursively(false);
		}
	}
}
