/*
 * Gives the big bat boss its scene anchor points: where to present itself, where to reappear after
 * a dive, and two points to return to.
 */
using UnityEngine;

public class BigBatLocations: MonoBehaviour
{
    public static BigBatLocations batLoc;

    public Transform presentationPos;
    public Transform returnPoint1;
    public Transform returnPoint2;

    public Transform pointAfterAttk;

    void Awake()
    {
        batLoc = this;
    }

    public Vector2 getAfterAttkPos()
    {
        return pointAfterAttk.transform.position;
    }

    public Vector2 getPresentationPos()
    {
        return presentationPos.transform.position;
    }

    public Vector2 getReturnPos()
    {
        // Random.Range with ints excludes 101, so it yields 1 to 100; values up to 50 select
        // returnPoint1, giving an even split.
        if(Random.Range(1,101)<=50)
        {
            return returnPoint1.transform.position;
        }
        else
        {
            return returnPoint2.transform.position;
        }
    }

}
