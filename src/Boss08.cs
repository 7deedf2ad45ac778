/*
 * Boss that picks a state from its distance to the player in DistanceAndPlayer and acts on it in
 * Update: flying toward the player, walking closer, or standing still and firing. Every state
 * turns only its yaw toward the player. Firing is rate-limited per shot kind by timestamps in
 * fireTime, and spawn points cycle through paired left and right arrays. The _once flags keep
 * animations from restarting each frame. Update does nothing unless the game state is StartGame
 * and a player exists.
 */
using UnityEngine;

public class Boss08 : NPC {
	
	public Transform[] bulletPosL,bulletPosR,guidePosL,guidePosR;
	public Animation mAnima;
	private int bulletIndex,guideIndex;
	
	/// <summary>
	/// Slot 0 times Shoot1, slot 1 Shoot2 and slot 2 Shoot3; starting at zero, each fires on its
	/// first call.
	/// </summary>
	float[] fireTime = new float[3];
	
	public MuzzleFlashAnimate[] muzzle;
	
	bool[] _once = new bool[3];
	float moveSpeed;
	bool stopApplyDamage;
	private enum  BossState{
		Fly,
		Move,
		Shoot,
		Dead,
	}
	
	BossState bossState;
	
	/// <summary>
	/// Up to 2 selects Shoot, up to 3 selects Move, anything farther selects Fly; Move and Fly are
	/// entered only when "attack" is not playing, so a running attack finishes first. Setting
	/// _once[1] stops Shoot from restarting the attack animation.
	/// </summary>
	public override void DistanceAndPlayer (){
		base.DistanceAndPlayer ();
		if(PlayerManager.playerTransform != null){
			if(npcDis <= 2f){
				_once[1] = false;
				_once[0] = false;
				bossState = BossState.Shoot;
			}
			else if(npcDis <= 3f){
				_once[1] = true;
				
				if(!mAnima.IsPlaying("attack")){
					_once[0] = false;
					bossState = BossState.Move;
				}
					
			}else{
				_once[1] = true;
				if(!mAnima.IsPlaying("attack")){
					bossState = BossState.Fly;
				}
					
			}
		}
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		
		if(UIManager.gameState != UIManager.GameState.StartGame || PlayerManager.playerTransform == null) return;
		switch(bossState){			
			case BossState.Fly:
				muzzle[0].fireRender.enabled = false;
				muzzle[1].fireRender.enabled = false;
				if(!mAnima.IsPlaying("fly")){
					// _once[0] starts "fly" only once; it is cleared on entering Move or Shoot, so
					// the next Fly plays it again.
					if(!_once[0]){
						_once[0] = true;
						mAnima.Play("fly");
					}
					
				}
				
				if(npcDis <= 100){
					Shoot3();
				}
				
				Quaternion rotate = Quaternion.LookRotation(PlayerManager.playerTransform.position-thisTransform.position);
				// Only the yaw of the look rotation is used, so the boss never pitches toward the
				// player.
				thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,Quaternion.Euler(0,rotate.eulerAngles.y,0),Time.deltaTime*2);
				thisTransform.Translate(Vector3.forward*Time.deltaTime*4);
			break;
			
			case BossState.Move:
				muzzle[0].fireRender.enabled = false;
				muzzle[1].fireRender.enabled = false;
				if(!mAnima.IsPlaying("walk")){
					mAnima.Play("walk");
				}
				Shoot3();
				Quaternion rotate2 = Quaternion.LookRotation(PlayerManager.playerTransform.position-thisTransform.position);
				thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,Quaternion.Euler(0,rotate2.eulerAngles.y,0),Time.deltaTime*1);
				thisTransform.Translate(Vector3.forward*Time.deltaTime*1);
			break;
			
			case BossState.Shoot:
				// On entering Shoot, the first frame starts "attack"; while it plays, the else
				// branch shows the muzzle flashes and fires.
				if(!mAnima.IsPlaying("attack") && !_once[1]){
					mAnima.Play("attack");
				}else{
					muzzle[0].fireRender.enabled = true;
					muzzle[1].fireRender.enabled = true;
					Shoot1();
					Shoot2();
					
				}
				Quaternion rotate3 = Quaternion.LookRotation(PlayerManager.playerTransform.position-thisTransform.position);
				thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,Quaternion.Euler(0,rotate3.eulerAngles.y,0),Time.deltaTime*2);
			break;
		}
	}
	
	/// <summary>
	/// Every 0.2 s fires one bullet from each side at the same index; bulletPosR needs at least as
	/// many entries as bulletPosL.
	/// </summary>
	void Shoot1(){
		if(Time.time >= fireTime[0]) {
			fireTime[0] = Time.time + 0.2f;
			ObjectBuffer.InstantiateObject(5,0,bulletPosL[bulletIndex].position,bulletPosL[bulletIndex].rotation);
			ObjectBuffer.InstantiateObject(5,0,bulletPosR[bulletIndex].position,bulletPosR[bulletIndex].rotation);
			if (bulletIndex >=bulletPosL.Length-1)
				bulletIndex = 0;
			else
				bulletIndex ++;
		}
	}
	
	/// <summary>
	/// Shoot2 and Shoot3 share guideIndex, so both advance one cycle; with three points the order
	/// is 0, 1, 2, 0.
	/// </summary>
	void Shoot2(){
		if(Time.time >= fireTime[1]) {
			fireTime[1] = Time.time + 1.5f;
			ObjectBuffer.InstantiateObject(5,1,guidePosL[guideIndex].position,guidePosL[guideIndex].rotation);
			ObjectBuffer.InstantiateObject(5,1,guidePosR[guideIndex].position,guidePosR[guideIndex].rotation);
			if (guideIndex >=guidePosL.Length-1)
				guideIndex = 0;
			else
				guideIndex ++;
		}
	}
	
	void Shoot3(){
		if(Time.time >= fireTime[2]) {
			fireTime[2] = Time.time + 1.5f;
			ObjectBuffer.InstantiateObject(5,2,guidePosL[guideIndex].position,guidePosL[guideIndex].rotation);
			ObjectBuffer.InstantiateObject(5,2,guidePosR[guideIndex].position,guidePosR[guideIndex].rotation);
			if (guideIndex >=guidePosL.Length-1)
				guideIndex = 0;
			else
				guideIndex ++;
		}
	}
}
