/*
 * Runs an on-screen GUITexture button whose held state other scripts read through isButtonDown.
 * Start makes it a square whose side is rectScale times the screen width, and copies that rect
 * onto an optional pulse overlay. Update animates the overlay, reads mouse input in the Windows
 * editor or touches elsewhere, and on touch devices swaps between the pressed and normal textures.
 * getOriginPos returns the centre of that rect.
 */
using UnityEngine;

public class BuffButton : MonoBehaviour {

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
	public int type = 0;
	

	float a = 0.5f;
	float wh = 0;



	// Use this for initialization
	void Start () {
		gui = GetComponent <GUITexture>();
		// Height also uses Screen.width so the button stays square; at 1280 px wide and rectScale
		// 0.125 it is 160 by 160 px.
		gui.pixelInset = new Rect(-Screen.width * 0.1885f, Screen.height * 0.12f, Screen.width * rectScale, 
				Screen.width * rectScale);

		if(scaleGui != null)
		{
			scaleGui.enabled = false;
			scaleGui.pixelInset = gui.pixelInset;
			scaleGuiTans = scaleGui.transform;
		}
	}

	void PlayScaleGui() {
		scaleGui.enabled = true;
		// Starting at 0.5 and falling 0.8 per second, one pulse lasts about 0.625 s while wh grows
		// to about 0.05, then both restart.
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
				// Only a touch that begins on the button counts, so the press lasts a single
				// frame. On the next frame touchFingerID is already set, so no touch qualifies,
				// and it is reset below.
				if(touchFingerID == -1 && gui.HitTest(new Vector3(touch.position.x, touch.position.y, 0)) && touch.phase == TouchPhase.Began)
				{
					isPressDown = true;
					touchFingerID = touch.fingerId;
					break;
				}
			}

			isButtonDown = isPressDown;


			if(isButtonDown == false)
			{
				touchFingerID = -1;
				GetComponent<GUITexture>().texture = buttonNormalTexture;
			}
			else
			{
				GetComponent<GUITexture>().texture = buttonPressTexture;
			}
		}
	}

	public Vector3 getOriginPos()
	{
		return new Vector3(gui.pixelInset.x + gui.pixelInset.width * 0.5f, gui.pixelInset.y + gui.pixelInset.height * 0.5f, 0);
	}
}
