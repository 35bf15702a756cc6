/*
 * A hazard that hurts the hero on contact. invokeDeactivate hides it 8 seconds after the call.
 */
using UnityEngine;

public class OtyleaStar : MonoBehaviour
{
	private Hero hero;
	private float disappearTime = 8f;
	
	void Start ()
	{
		GameObject heroObj = GameObject.FindWithTag("Hero");
		hero = heroObj.GetComponent<Hero>();
	}

	void OnEnable()
	{

	}

	void OnTriggerEnter2D(Collider2D _col)
	{
		if (_col.gameObject.tag == "Hero")
		{
			hero.hitHero();
			LifeManager.lifeMngr.decreaseLife();
		}
	}

	void deactivate()
	{
		gameObject.SetActive(false);
	}

	public void invokeDeactivate()
	{
		Invoke("deactivate", disappearTime);
	}
}
