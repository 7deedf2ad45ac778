/*
 * Steers a foe each frame while the game is playing. ChangeDirection turns the five trigger flags
 * set by AITest and the NPC's distance into a mode. Update then turns smoothly about the vertical
 * axis toward the player (FM), target[0] (LF) or target[1] (RF) and moves forward. Stop matches no
 * case, so the foe stands still. Every second the flags are cleared and the mode goes back to
 * chasing, so an avoidance turn lasts at most until that reset.
 */
using UnityEngine;

public class NPCAI : MonoBehaviour 
{
	public NPC  npc;
	public float  moveSpeed =2;
	[HideInInspector] public bool[] direction = new bool[5];
	string npcMovement ;
	public Transform[] target;
	Transform _thisTransform;
	Quaternion rotate;
	
	void Start () 
	{
		_thisTransform = transform;
	}
	
	void Update ()
    {
        if (UIManager.gameState != UIManager.GameState.Playing) return;

        ChangeDirection();

		switch(npcMovement)
		{	
			case "FM":
			 	if(PlayerManager.playerTransform != null)
				{
					rotate =  Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position );
					// Only the yaw of the look rotation is used, so the foe stays upright even
					// when the player is higher or lower.
					_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation ,Quaternion.Euler(0 , rotate.eulerAngles.y , 0) , Time.deltaTime*2);
					_thisTransform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
				}
				break;		   
			
			case "LF":
				rotate =  Quaternion.LookRotation(target[0].position - _thisTransform.position );
				_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation ,Quaternion.Euler(0 , rotate.eulerAngles.y , 0) , Time.deltaTime*2);
				_thisTransform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
				break;
			
			case "RF":
				rotate =  Quaternion.LookRotation(target[1].position - _thisTransform.position );
				_thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation ,Quaternion.Euler(0 , rotate.eulerAngles.y , 0) , Time.deltaTime*2);
				_thisTransform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
				break;
		}
	}
	
	void OnEnable()
	{	
		npcMovement = "FM";
		InvokeRepeating( "ResetDirection", 0 , 1);
	}
	
	void OnDisable()
	{
		CancelInvoke("ResetDirection");
		ResetDirection();
	}
	
	void ResetDirection()
	{	
		npcMovement = "FM";
		
		for(int i=0 ; i<direction.Length ; i++)
		{
			direction[i] = false;
		}
	}
	
	void ChangeDirection()
	{
		// Checks run in priority order: being close enough wins, then a front hit, then object
		// sides before NPC sides. For example, flags 0 and 1 set with 2 and 4 clear gives RF.
		if(npc.npcDis <= npc.stopDistance)
		{
			npcMovement = "Stop";
		}
		else if(direction[0] == true )			//和角色碰撞
		{
			if(direction[3] == false && direction[1] == false)
			{
				npcMovement = "LF";
			}
			else if(direction[4] == false && direction[2] == false)
			{
				npcMovement = "RF";
			}
			else
			{
				npcMovement = "Stop";
			}
		}
		else if(direction[1] == true)			//和物体左侧碰撞
		{
			npcMovement = "RF";
		}
		else if(direction[2] == true)			//和物体右侧碰撞
		{
			npcMovement = "LF";
		}
		else if(direction[3] == true)			//和其他NPC左侧碰撞
		{
			npcMovement = "RF";
		}
		else if(direction[4] == true)			//和其他NPC右侧碰撞
		{
			npcMovement = "LF";
		}
	}
}
