/*
 * Holds the big crow boss's presentation point, two return points and four platform points, and
 * maps a platform number to its position.
 */
using UnityEngine;

public class BigCrowLocations: MonoBehaviour
{
    public static BigCrowLocations Instance;

    public Transform presentationPos;

    public Transform returnPoint1;
    public Transform returnPoint2;

    public Transform platform1;
    public Transform platform2;
    public Transform platform3;
    public Transform platform4;

    /// <summary>
    /// These numbers match the switch cases in getSpacePos, so callers can pass PLAT1 to PLAT4.
    /// </summary>
    public int PLAT1=1;
    public int PLAT2=2;
    public int PLAT3=3;
    public int PLAT4=4;

    void Awake()
    {
        Instance = this;
    }

    public Vector2 getPresentationPos()
    {
        return presentationPos.transform.position;
    }

    public Vector3 getSpacePos(int _pos)
    {
        switch(_pos)
        {
        case 1:
            return platform1.transform.position;
        case 2:
            return platform2.transform.position;
        case 3:
            return platform3.transform.position;
        case 4:
            return platform4.transform.position;
        // Any other number, such as 0 or 5, falls back to platform1.
        default:
            return platform1.transform.position;
        }
    }

}
