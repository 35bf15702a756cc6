/*
 * Keeps a pool of 50 projectiles and fires three at once in a leftward fan for the cone attack.
 * shootCone takes them from getPooledProjectile, so the pool filled in Start must exist before the
 * first shot.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossWitch : MonoBehaviour {
    public static BossWitch bossWitch;

    public GameObject objToThrow;

    public List<GameObject> objList;

    public float speedX = 230f;
    public float speedY = 100f;

    private int totObjs = 50;

    void Awake ()
    {
        bossWitch = this;
    }

    // Use this for initialization
    void Start ()
    {
        fillList();
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// The x force is -speedX for every star; y is 0, +speedY and -speedY. With the defaults the
    /// fan is (-230, 0), (-230, 100) and (-230, -100). invokeDeactivate is started on each star's
    /// OtyleaStar.
    /// </summary>
    public void shootCone(Vector2 _pos)
    {
        SoundEffects.Instance.PlayPentagramAttk();

        for (int i = 0;i<=2;i++)
        {

            GameObject obj = getPooledProjectile();

            obj.SetActive(true);
            obj.transform.position = _pos;
            obj.GetComponent<OtyleaStar>().invokeDeactivate();

            switch (i)
            {
                case 0:
                    obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedX, 0f));
                break;

                case 1:
                    obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedX, speedY));
                break;

                case 2:
                    obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(-speedX, -speedY));
                break;
            }


        }
    }

    private void fillList()
    {
        for (int i = 0; i < totObjs; i++)
        {
            GameObject obj = Instantiate(objToThrow);

            // Only non-null instances enter the pool.
            if (obj != null)
            {
                obj.SetActive(false);
                objList.Add(obj);
            }

        }

    }

    /// <summary>
    /// Returns the first inactive projectile, or null when all are active.
    /// </summary>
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

    public void circularAttack ()
    {

        


    }
}
