/*
 * With a positive speed, moves the object's local x left by speed per second from 375 and adds 750
 * whenever x drops below -375, so x stays within -375 to 375.
 */
using UnityEngine;

/// <summary>
/// 作用：纹理滚动，类似滚动的水波
/// </summary>

public class UVAnimation : MonoBehaviour 
{
	public float speed = 1f;	// 滚动速度
	
	private float distance;		// 滚动距离
	
	private Vector2 v2;			// 偏移位置

	void Start () 
	{
		distance = 0.5f * 750f;
	}
	
	//滚动效果
	void Update () 
	{
		distance -= Time.deltaTime * speed;
		while(distance < -375)
		{
			distance += 750;
		}
		
		transform.localPosition = new Vector3(distance,transform.localPosition.y,transform.localPosition.z);		
	}
}
