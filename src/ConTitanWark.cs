/*
 * Moves the parent titan object around at random times. Every 5 to 30 one-second ticks it enlarges
 * the parent's box collider to 3000 on each axis for 10 seconds, then sets it back to 30. While a
 * "Bile"-tagged collider stays in this trigger, the parent turns about its Y axis.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ConTitanWark : MonoBehaviour {
	private Transform parantPos; // 親オブジェクトの位置情報格納
	/// ==== メンバー関数 =================

	private GameObject titan;
	
	private int changeTime;
	
	// 初期化
	public virtual IEnumerator Start()
	{
		//特定
		titan = transform.parent.gameObject;
		parantPos = titan.transform;
		// The integer form of Random.Range excludes its maximum, so this gives 5 to 30.
		changeTime = Random.Range(5,31);
		
		while(true){
			changeTime--;
			if(changeTime <= 0){
				// Example: with changeTime 5, the enlargement starts after about 5 seconds and
				// lasts 10.
				colChange(titan,3000,3000,3000);
				yield return new WaitForSeconds(10);
				colChange(titan,30,30,30);
				changeTime = Random.Range(5,31);
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	// 更新
	public virtual void Update ()
	{
	}
	
	// 当たり判定　当たった時に連続で実行
	public virtual void OnTriggerStay(Collider c) 
	{
		if(c.tag == "Bile"){
			// Scaling by deltaTime makes this about 20 degrees per second.
			parantPos.Rotate(new Vector3(0 ,20 * Time.deltaTime, 0));
		}
	}

	// 当たり判定サイズ変更
	public virtual void colChange(GameObject m_obj,float m_x,float m_y,float m_z) 
	{
		Vector3 sizeX = ((BoxCollider)m_obj.GetComponent(typeof(BoxCollider))).size;
		sizeX.x = m_x;
		((BoxCollider)m_obj.GetComponent(typeof(BoxCollider))).size = sizeX;
		Vector3 sizeY = ((BoxCollider)m_obj.GetComponent(typeof(BoxCollider))).size;
		sizeY.y = m_y;
		((BoxCollider)m_obj.GetComponent(typeof(BoxCollider))).size = sizeY;
		Vector3 sizeZ = ((BoxCollider)m_obj.GetComponent(typeof(BoxCollider))).size;
		sizeZ.z = m_z;
		((BoxCollider)m_obj.GetComponent(typeof(BoxCollider))).size = sizeZ;
	}
}
