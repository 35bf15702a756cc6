/*
 * Holds the soul strike damage value, reachable through a static instance set in Awake.
 */
using UnityEngine;

public class BossesManager : MonoBehaviour
{
	public static BossesManager Instance;

	[Header("Soul Strike Damage")]
	public int ssDamage;

	void Awake()
	{
		Instance = this;
	}
}
