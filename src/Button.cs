/*
 * Drives one of six on-screen GUITexture buttons chosen by buttonType and exposes its held state
 * through isButtonDown. Start places the button using the per-type position and size tables,
 * keeping a default inset if the type has no row in them, and copies the rect onto an optional
 * pulse overlay. Update animates that overlay and reads mouse input in the Windows editor. On
 * touch devices it tracks one finger and tints the texture with the alpha stored by SetAlpha. The
 * sets-skill type skips the pulse and the texture swap; its image comes from SetSetsSkillType.
 */
using UnityEngine;
using System.Collections.Generic;

public class Button : MonoBehaviour {

	public enum BUTTON_TYPE
	{
		BUTTONT_FIRE = 0,
		BUTTONT_BOMB = 1,
		BUTTONT_SPEED = 2,
		BUTTONT_ARMOR = 3,
		BUTTONT_HEALTH= 4,
		BUTTONT_SETSSKILL = 5,
	}

	/// <summary>
	/// Fractions of the screen giving each button's lower-left corner, indexed by the BUTTON_TYPE
	/// value; x is scaled by Screen.width and y by Screen.height.
	/// </summary>
	private Vector2 [] buttonPosArry = {
		new Vector2(0.8225f, 0.0125f),
		new Vector2(0.72f, 0.02175f),
		new Vector2(0.45f, 0.02175f),
		new Vector2(0.63f, 0.02175f),
		new Vector2(0.54f, 0.02175f),
		new Vector2(0.89f,0.36f)
	}; // position of buttons
	
	
	/// <summary>
	/// Side of each square button as a fraction of Screen.width, indexed like buttonPosArry; at
	/// 1280 px wide the fire button is 0.17 × 1280 ≈ 218 px.
	/// </summary>
	private float [] buttonSideArry = {
		0.17f,
		0.08f,
		0.08f,
		0.08f,
		0.08f,
		0.1f
		
	};
	
	public bool isButtonDown = false;	
	public float rectScale = 0.125f;
	public GUITexture scaleGui;
	private Transform scaleGuiTans;

	private GUITexture gui;
	private bool isEnterGUITexture = false;
	private int touchFingerID = -1;
	public bool lockButton = false;
	public Texture buttonNormalTexture;
	public Texture buttonPressTexture;
	public BUTTON_TYPE buttonType = BUTTON_TYPE.BUTTONT_FIRE;
	public int type = 0;
	

	float a = 0.5f;
	float wh = 0;
	int setsSkillIndex = 0;
	float alpha = 0.5f;
	public List<Texture> setsSkillList = new List<Texture>();

	// Use this for initialization
	void Start () {
		gui = GetComponent <GUITexture>();
		gui.pixelInset = new Rect(-Screen.width * 0.215f, Screen.height * 0.09f, Screen.width * rectScale, 
				Screen.width * rectScale);

		int typeIndex = (int)buttonType;
		// The fallback inset set above stays only when the type's value has no row in both tables.
		if(typeIndex < buttonPosArry.Length && typeIndex < buttonSideArry.Length)
		{
			gui.pixelInset = new Rect(Screen.width * buttonPosArry[typeIndex].x, Screen.height * buttonPosArry[typeIndex].y, 
				Screen.width * buttonSideArry[typeIndex], Screen.width * buttonSideArry[typeIndex]);
		}

		if(scaleGui != null)
		{
			scaleGui.enabled = false;
			scaleGui.pixelInset = gui.pixelInset;
			scaleGuiTans = scaleGui.transform;
		}
	}

	void PlayScaleGui() {
		if(buttonType == BUTTON_TYPE.BUTTONT_SETSSKILL)
			return ;

		scaleGui.enabled = true;
		a -= Time.deltaTime * 0.8f;
		wh += Time.deltaTime * 0.1f * 0.8f;
		if(a <= 0)
		{
			a = 0.5f;
			wh = 0;
		}
		scaleGui.color = new Color(1,1,1,a);
		scaleGuiTans.localScale = new Vector3(wh * 0.6f, wh,1);
	}
	// Update is called once per frame
	void Update () {
		if(lockButton)
		{
			if(scaleGui != null)
			{
				scaleGui.enabled = false;
			}
			return ;
		}

		if(scaleGui != null)
		{
			if(type == 0)
			{
				PlayScaleGui();
			}
			else if(type == 1)
			{
				PlayScaleGui();
			}
			else
			{	
				scaleGui.enabled = false;
			}
		} 

		if(Application.platform == RuntimePlatform.WindowsEditor)
		{
			if(gui && gui.HitTest(Input.mousePosition))
			{
				isEnterGUITexture = true;
			}

			if(Input.mousePosition.x < (Screen.width * 0.5f))
			{
				isButtonDown = false;
				isEnterGUITexture = false;
			}
			if(Input.GetMouseButton(0) && isEnterGUITexture)
			{
				isButtonDown = true;
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				isButtonDown = false;
				isEnterGUITexture = false;
			}
		}
		else
		{
			int touchCount = Input.touchCount;
			bool isPressDown = false;
			for(int i = 0; i < touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				// A finger is captured only by a touch that begins on the button. After that, the
				// same finger keeps the button down while it stays over it. Once that finger is
				// off the button or gone, the press ends and the capture clears.
				if(touchFingerID == -1)
				{
					if(gui.HitTest(new Vector3(touch.position.x, touch.position.y, 0)) && touch.phase == TouchPhase.Began)
					{
						isPressDown = true;
						touchFingerID = touch.fingerId;
						break;
					}
				}
				else
				{
					if(touchFingerID == touch.fingerId)
					{
						if(gui.HitTest(new Vector3(touch.position.x, touch.position.y, 0)))
						{
							isPressDown = true;
							touchFingerID = touch.fingerId;
							break;
						}
					}
				}
			}

			isButtonDown = isPressDown;
			if(isButtonDown == false)
			{
				touchFingerID = -1;
			}

			if(buttonType != BUTTON_TYPE.BUTTONT_SETSSKILL)
			{
				if(isButtonDown == false)
				{
					touchFingerID = -1;
					GetComponent<GUITexture>().texture = buttonNormalTexture;
					// Pressed and normal states share the same grey tint, and the alpha is the one
					// stored by SetAlpha.
					GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f, alpha);
				}
				else
				{
					GetComponent<GUITexture>().texture = buttonPressTexture;
					GetComponent<GUITexture>().color = new Color(0.5f,0.5f,0.5f, alpha);
				}
			}

		}
	}

	public Vector3 getOriginPos()
	{
		return new Vector3(gui.pixelInset.x + gui.pixelInset.width * 0.5f, gui.pixelInset.y + gui.pixelInset.height * 0.5f, 0);
	}
	public void SetAlpha(float value)
	{
		if(gui)
		{
			gui.color = new Color(0.5f,0.5f,0.5f, value);
		}
		alpha = value;
	}
	/// <summary>
	/// Unlike SetAlpha, this does not store the value. On touch devices, the next Update of a
	/// button that is not sets-skill puts the stored alpha back.
	/// </summary>
	public void SetRootAlpha(float value)
	{
		if(gui)
		{
			gui.color = new Color(0.5f,0.5f,0.5f, value);
		}
	}

	public void SetSetsSkillType(int type = 0)
	{
		if(buttonType == BUTTON_TYPE.BUTTONT_SETSSKILL)
		{
			setsSkillIndex = type;
			// Indexes above 6 are clamped to 6. A texture is applied only when the list has an
			// entry at that index, while the near-zero alpha is set either way.
			if(setsSkillIndex > 6)
			{
				setsSkillIndex = 6;
			}
			if(setsSkillIndex < setsSkillList.Count)
			{
				GetComponent<GUITexture>().texture = setsSkillList[setsSkillIndex];
			}
			GetComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.01f);
		}
	}
}
