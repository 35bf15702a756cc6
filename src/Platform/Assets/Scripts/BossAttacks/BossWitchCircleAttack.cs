/*
 * Keeps a pool of projectiles made from objToThrow and, once started, fires one per second from
 * this object's position while turning the object. Start fills the pool before it starts the
 * repeating shot, and Awake stores this instance in the static field.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossWitchCircleAttack : MonoBehaviour
{

	public static BossWitchCircleAttack witchCircleAttack;
	private float angle;
	private float offset;
	public GameObject objToThrow;
	public List<GameObject> objList;  //lista con los proyectiles pooled
	private int totObjs = 50; //numero maximo de objetos
	
	void Awake()
	{
		witchCircleAttack = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		fillList();
		activateCircleAttack();
	}
	
	void Update ()
	{

	}

	public void activateCircleAttack()
	{
		InvokeRepeating("shoot", 0.0f, 1.0f);
	}

	public void shoot()
	{
		// angle grows by 45 on each shot, and Rotate adds it on top of the current rotation, so
		// the turn per shot grows: 45, then 90, then 135 degrees.
		angle = angle + 45;
		transform.Rotate(0, 0, angle);
		offset = offset + 50f;
		GameObject temp = getPooledProjectile();
		temp.SetActive(true);
		temp.transform.position = transform.position;
	}

	private void fillList()
	{
		for (int i = 0; i < totObjs; i++)
		{
			GameObject pooledProjectile = Instantiate(objToThrow);
			if (pooledProjectile != null)
			{
				pooledProjectile.SetActive(false);
				objList.Add(pooledProjectile);
			}
		}
	}
	
	public GameObject getPooledProjectile()
	{
		for (int i = 0; i < objList.Count; i++)
		{
			if (!objList[i].activeInHierarchy)
			{
				return objList[i];
			}
		}
		return null;
	}

}
