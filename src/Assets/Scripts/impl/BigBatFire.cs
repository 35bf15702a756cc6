/*
 * Fire projectile for the big bat boss, fired from its pool: each time it is enabled it pushes
 * itself toward the hero, hurts the hero on contact and deactivates itself after disappearTime
 * seconds so the pool can reuse it.
 */
using UnityEngine;

public class BigBatFire : MonoBehaviour {

    Hero hero;
    Vector2 direction;
    float disappearTime = 4;

    void OnEnable () {
        GameObject heroGO = GameObject.FindWithTag("Hero");
        hero = heroGO.GetComponent<Hero>();
        throwFire();

        Invoke("Delete", disappearTime);
        // Clears velocity left over from an earlier use; the force added by throwFire is applied
        // during the next physics step.
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public void throwFire() 
    {
        if(hero == null)
        {
            return;
        }
        GetComponent<Rigidbody2D>().isKinematic = false;

        direction = (hero.transform.position - transform.position).normalized;
        GetComponent<Rigidbody2D>().AddForce(direction * 50f);
    }

    /// <summary>
    /// Deactivating the object returns it to the boss pool, which picks inactive objects;
    /// CancelInvoke drops any pending timed call.
    /// </summary>
    public void Delete()
    {
        gameObject.SetActive(false);
        CancelInvoke("Delete");
    }

    void OnTriggerEnter2D(Collider2D _col)
    {
        if (_col.gameObject.tag == "Hero")
        {
            // The projectile stays active after a hit until the timed Delete runs.
            GetComponent<Animator>().Play("FireBallDead");
            hero.hitHero();
            LifeManager.lifeMngr.decreaseLife();
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        }

    }
}
