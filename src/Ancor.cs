/*
 * Drives a fired anchor and a second body, AncorB, that drags the player along, all from one
 * endless coroutine that runs a pass about every 0.01 seconds. While hassya is set, the anchor
 * flies along its forward axis until it meets a trigger not tagged Player, which the trigger
 * callbacks record in syoutotu or syoutotu2nd. Otherwise it flies until it is ancorAlength from
 * AncorB and turns back. After a hit, btWire and btJump on the ConChara2 component choose between
 * reeling AncorB on its SpringJoint and launching it with a force, while playerTrace keeps the
 * player just under AncorB. A second shot can be fired while AncorB is still moving; it is run by
 * the same loop, moveToWire and wireOut. Each finishing path clears the flags and calls
 * ancorPosInit to restore the starting local poses.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Ancor : MonoBehaviour {

	/// <summary>
	/// Set by the trigger callbacks only while hassya is true, and cleared when a hit sequence
	/// finishes.
	/// </summary>
	public bool	syoutotu;					//衝突判定
	public GameObject player;				//プレイヤー
	public GameObject AncorB ;				//アンカーBの格納
	public bool		hassya;					//射出フラグ
	/// <summary>
	/// Becomes true once the anchor is ancorAlength from AncorB, and reverses the flight until the
	/// anchor is back within kaisyuuEria.
	/// </summary>
	public bool		ancorReturn;			//アンカー射出許可判定
	private ConChara2 CC2chash ;			//プレイヤー更新クラス


	public Vector3	ancorApos;				//戦闘アンカーの位置格納
	public Vector3	ancorBpos;				//ワイヤアンカーの位置格納
	/// <summary>
	/// Distance from AncorB at which a flight turns back. With ancorAspeed 50 at 60 frames per
	/// second, each pass moves about 0.83 units, so the default 30 is reached in about 36 passes.
	/// </summary>
	public int		ancorAlength = 30;		//射出距離
	public int		ancorAspeed = 50 ;		//アンカー射出スピード
	/// <summary>
	/// Radius around AncorB within which the anchor counts as home; every return and reel-in test
	/// compares against it.
	/// </summary>
	public int		kaisyuuEria = 3;		//回収判定
	/// <summary>
	/// Set when btJump is pressed during an automatic pull; it makes the anchor chase the player on
	/// each pass.
	/// </summary>
	private bool	totyuuKaisyuu;			//ジャンプ回収
	public bool		secondShot;				//二射出目

	public bool		syoutotu2nd;			//二門二射目
	/// <summary>
	/// Marks that the pull force has already been applied, so the force is added once per pull.
	/// </summary>
	private bool	rittai;					//ワイヤー飛ばし切ったかどうか

	/// <summary>
	/// Object the anchor aims at while it rides with the player before a second shot.
	/// </summary>
	private GameObject target;
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		player =GameObject.FindGameObjectWithTag("Player") ;//プレイヤー資格情報
		CC2chash = (ConChara2)GameObject.FindGameObjectWithTag("MainCamera").GetComponent("ConChara2");//プレイヤー更新クラス
		AncorB = GameObject.Find("WireB") ;				//ワイヤアンカー
		target = GameObject.Find("target");
		ancorApos = transform.localPosition ;			//戦闘アンカー初期位置
		ancorBpos = AncorB.transform.localPosition ;	//ワイヤアンカー初期位置
		

		while (true){
			
			if (hassya){								//アンカー発射フラグがTrue
				if(!syoutotu) {							//アンカー衝突フラグがfalse
					// Moves ancorAspeed times the frame time per pass: outward until ancorReturn
					// is set, then straight back along -forward.
					if(!ancorReturn) transform.position += transform.forward * ancorAspeed * Time.deltaTime;
					else transform.position-= transform.forward * ancorAspeed * Time.deltaTime;

					if( Vector3.Distance(transform.position,AncorB.transform.position)	>= ancorAlength)	ancorReturn = true;
					
					// Also requires ancorReturn, so a launch that starts within kaisyuuEria of
					// AncorB does not end on its first pass.
					if( ancorReturn && Vector3.Distance(transform.position,AncorB.transform.position)	<= kaisyuuEria	){
						ancorReturn = false ;		hassya=false;
						ancorPosInit();				rittai	= false;
						AncorB.rigidbody.isKinematic = true ;
					}

				
				}else{
					// Wire mode releases AncorB to physics with a 1-unit spring limit and carries
					// the player along beneath it.
					if(CC2chash.btWire) {					//ワイヤ状態
						if( Vector3.Distance(transform.position,AncorB.transform.position)	>  kaisyuuEria	) {	//一定の距離で回収
							AncorB.rigidbody.isKinematic = false ;

							AncorB.GetComponent<SpringJoint>().maxDistance  = 1 ; 
							playerTrace() ;
						
							// Once AncorB has nearly stopped, the anchor backs toward it until the
							// distance falls to kaisyuuEria.
							if(AncorB.rigidbody.velocity.magnitude <= 1 ) transform.position -= transform.forward * ancorAspeed * Time.deltaTime ;
						
						}else{
							
							// Restores the 50-unit spring limit that is used outside a reel-in.
							AncorB.GetComponent<SpringJoint>().maxDistance = 50;  

							syoutotu =false ;
							hassya	= false ;
							AncorB.rigidbody.isKinematic = true ; 
							ancorPosInit();										rittai	= false;

						}	

					}else{						
						//自動回収
							 

						if(CC2chash.btJump )totyuuKaisyuu = true;

						if( Vector3.Distance(transform.position,AncorB.transform.position)	> kaisyuuEria	){	//一定の距離で回収

							AncorB.rigidbody.isKinematic = false ;
		
							playerTrace() ;//プレイヤー移動


							if(!rittai) {			//引っ張ってくる
		
								rittai = true ;
								// AncorB turns to face the anchor. Zeroing the x and z quaternion
								// parts leaves only a turn about the vertical axis.
								AncorB.transform.LookAt(transform) ;
								Quaternion rotBx = AncorB.transform.rotation; rotBx.x = 0; AncorB.transform.rotation = rotBx;
								Quaternion rotBz = AncorB.transform.rotation; rotBz.z = 0; AncorB.transform.rotation = rotBz;
								// The force is added on a later pass than the turn: 800 up and 500
								// forward in AncorB's local axes.
								yield return new WaitForSeconds(0.01f);
								AncorB.rigidbody.AddRelativeForce(new Vector3(0 , 800 , 500 )) ;
								yield return new WaitForSeconds(0.01f);

							}else{
								// If btJump has not been pressed, the anchor stays where it hit.
								if(totyuuKaisyuu) {
									transform.LookAt(player.transform);
									transform.position += transform.forward * ancorAspeed * Time.deltaTime;

								}
							}
		

						}else{
							
							// Clearing x, y and z of the local rotation leaves an unrotated local
							// pose.
							Quaternion localRotX = transform.localRotation; localRotX.x = 0; transform.localRotation = localRotX;
							Quaternion localRotY = transform.localRotation; localRotY.y = 0; transform.localRotation = localRotY;
							Quaternion localRotZ = transform.localRotation; localRotZ.z = 0; transform.localRotation = localRotZ;
							
							// hassya is cleared here so that a new press during the loop below is
							// handled as a second shot.
							hassya = false;
							rittai	= false;
							totyuuKaisyuu = false;
							ancorReturn = false;
							
							// Runs while AncorB moves at 1 unit per second or faster, keeping the
							// player under it.
							while(  AncorB.rigidbody.velocity.magnitude >=1){
		

								playerTrace();
								// Until a second shot starts, the anchor rides 0.5 above the
								// player and turns level toward target.
								if(!secondShot){
									transform.position = player.transform.position;
									Vector3 shotPos = transform.position; shotPos.y = player.transform.position.y+0.5f ; transform.position = shotPos;
									transform.LookAt(target.transform);
									Quaternion rotX = transform.rotation; rotX.x=0 ; transform.rotation = rotX;
									Quaternion rotZ = transform.rotation; rotZ.z=0 ; transform.rotation = rotZ;
								}	
								if(  hassya  ){
							
									secondShot  = true;

									// Same out-and-back flight as the first shot, except the
									// return heads at the player. After a second hit, every pass
									// starts a new moveToWire run.
									if(!syoutotu2nd) {
										if(!ancorReturn) transform.position += transform.forward * ancorAspeed * Time.deltaTime;
										else {
											transform.LookAt(player.transform);
											transform.position += transform.forward * ancorAspeed * Time.deltaTime;
										}

										if( Vector3.Distance(transform.position,AncorB.transform.position)	>= ancorAlength)	ancorReturn = true;
					
										if( ancorReturn && Vector3.Distance(transform.position,AncorB.transform.position)	<= kaisyuuEria	){
											ancorReturn = false ;
											hassya=false;
											rittai	= false;
											syoutotu2nd = false ;
											secondShot  = false;
										}
										
									}else StartCoroutine(moveToWire());
		
									
								}										
								
								yield return new WaitForSeconds(0.01f);
							}
						
						

							Debug.Log("END kansei");
							// AncorB is pinned to the player, so this loop waits until wireOut has
							// flown the anchor within kaisyuuEria of the player.
							while(Vector3.Distance(transform.position,AncorB.transform.position) >kaisyuuEria){
								Debug.Log(0);
								AncorB.transform.position =  player.transform.position;					
								wireOut();
								if( player.transform.position.y < -3){				//強制的に一定の高さまで落下
									Vector3 fallPos = player.transform.position; fallPos.y = -3; player.transform.position = fallPos;
								}
									yield return new WaitForSeconds(0.01f);
							}
							// Returns everything to idle: all flags cleared, AncorB kinematic,
							// spring limit back to 50, and both start poses restored.
							syoutotu =false;
							syoutotu2nd = false;
							secondShot  = false;
							hassya=false;
							ancorReturn = false;
							rittai	= false;
							AncorB.rigidbody.isKinematic = true ; 


							AncorB.GetComponent<SpringJoint>().maxDistance = 50;  
												
							ancorPosInit();	
						}
					}	
				}
				
						
			}	
			// Applied on every pass in every state, so the player never ends a pass below y = -3.
			if( player.transform.position.y < -3){				//強制的に一定の高さまで落下
				Vector3 floorPos = player.transform.position; floorPos.y = -3; player.transform.position = floorPos;
			}
			
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	/// <summary>
	/// Any collider not tagged Player counts as a hit, but only for a shot in flight: hassya gates
	/// the first-hit flag and secondShot gates the second.
	/// </summary>
	public virtual void OnTriggerEnter(Collider c){			//衝突判定時
		
		if(c.tag != "Player"){

			if(hassya)syoutotu = true;
			if(secondShot)syoutotu2nd = true;
		}
		
	}

	/// <summary>
	/// Repeats the entry test on every physics step, so a hit is still noticed if a shot is already
	/// inside a collider when it starts.
	/// </summary>
	public virtual void OnTriggerStay(Collider c){			//衝突中
		
		if(c.tag != "Player"){
			
			if(hassya)syoutotu = true;
			if(secondShot)syoutotu2nd = true;
		}
		
	}

	/// <summary>
	/// Puts both objects back at the local positions saved in Start, gives the anchor an unrotated
	/// local pose, and clears totyuuKaisyuu.
	/// </summary>
	public virtual void  ancorPosInit(){					//アンカーの初期位置
		transform.localPosition	=  ancorApos ;
		AncorB.transform.localPosition = ancorBpos ;
		Quaternion localRotX = transform.localRotation; localRotX.x = 0; transform.localRotation = localRotX;
		Quaternion localRotY = transform.localRotation; localRotY.y = 0; transform.localRotation = localRotY;
		Quaternion localRotZ = transform.localRotation; localRotZ.z = 0; transform.localRotation = localRotZ;
		totyuuKaisyuu = false;
	}

	/// <summary>
	/// One flight step for a shot that returns toward the player. Its distance tests measure from
	/// AncorB, which the waiting loop in Start keeps on the player.
	/// </summary>
	public virtual void wireOut(){									//ワイヤでの砲台戻し
		
				if(!ancorReturn) transform.position += transform.forward * ancorAspeed * Time.deltaTime;
				else{
					transform.LookAt(player.transform);
					transform.position += transform.forward * ancorAspeed * Time.deltaTime;
				}
				
				if( Vector3.Distance(transform.position,AncorB.transform.position)	>= ancorAlength)	ancorReturn = true;
				
				if( ancorReturn && Vector3.Distance(transform.position,AncorB.transform.position)	<= kaisyuuEria	){
					ancorReturn = false ;
					hassya=false;
					rittai	= false;
					syoutotu2nd = false ;
					secondShot  = false;
	
				}
		
	}
	/// <summary>
	/// Second-shot version of the hit branch in Start. It differs by setting the spring limit to 50
	/// during the automatic pull, using a force of 500 up and 1500 forward, and clearing secondShot
	/// and syoutotu2nd when done.
	/// </summary>
	public virtual IEnumerator moveToWire(){							//二射目の移動
		
		if(CC2chash.btWire) {					//ワイヤ状態
			if( Vector3.Distance(transform.position,AncorB.transform.position)	>  kaisyuuEria	) {	//一定の距離で回収
				
				AncorB.rigidbody.isKinematic = false ;
				
				AncorB.GetComponent<SpringJoint>().maxDistance  = 1 ; 
				playerTrace() ;
				
				if(AncorB.rigidbody.velocity.magnitude <= 1 ) transform.position -= transform.forward * ancorAspeed * Time.deltaTime ;
				
			}else{
				
				AncorB.GetComponent<SpringJoint>().maxDistance = 50;  
				
				hassya	= false ;
				AncorB.rigidbody.isKinematic = true ; 
				ancorPosInit();										rittai	= false;
				secondShot  = false;
				syoutotu2nd = false ;
				
			}	
			
		}else{						
			//自動回収
			
			
			if(CC2chash.btJump )totyuuKaisyuu = true;
			
			if( Vector3.Distance(transform.position,AncorB.transform.position)	> kaisyuuEria	){	//一定の距離で回収
				
				AncorB.rigidbody.isKinematic = false ;
				AncorB.GetComponent<SpringJoint>().maxDistance  = 50 ; 
				playerTrace() ;//プレイヤー移動
				
				
				if(!rittai) {			//引っ張ってくる
					
					rittai = true ;
					AncorB.transform.LookAt(transform) ;
					Quaternion rotBx = AncorB.transform.rotation; rotBx.x = 0; AncorB.transform.rotation = rotBx;
					Quaternion rotBz = AncorB.transform.rotation; rotBz.z = 0; AncorB.transform.rotation = rotBz;
					yield return new WaitForSeconds(0.01f);
					AncorB.rigidbody.AddRelativeForce(new Vector3(0 , 500 , 1500 )) ;
					yield return new WaitForSeconds(0.01f);
					
				}else{
					if(totyuuKaisyuu) {
						transform.LookAt(player.transform);
						transform.position += transform.forward * ancorAspeed * Time.deltaTime;
						
					}
				}
				
				
			}else{
				
				Quaternion localRotX = transform.localRotation; localRotX.x = 0; transform.localRotation = localRotX;
				Quaternion localRotY = transform.localRotation; localRotY.y = 0; transform.localRotation = localRotY;
				Quaternion localRotZ = transform.localRotation; localRotZ.z = 0; transform.localRotation = localRotZ;
				
				hassya = false;
				rittai	= false;
				totyuuKaisyuu = false;
				ancorReturn = false;
				syoutotu2nd = false;
				secondShot  = false;
			}
		}		

	}

	/// <summary>
	/// Places the player at AncorB's position, one unit lower, so the player hangs below AncorB.
	/// </summary>
	public virtual void playerTrace(){
		player.transform.position = AncorB.transform.position  ;
		Vector3 tracePos = player.transform.position; tracePos.y = AncorB.transform.position.y - 1 ; player.transform.position = tracePos;
	}	
	
	public virtual void Main () {
	}
}
