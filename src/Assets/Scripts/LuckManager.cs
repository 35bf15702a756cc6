/*
 * Holds a single luck value reachable through a static Instance. Awake restores the default of 20
 * each time the component loads, and setLuck overwrites it.
 */
using UnityEngine;

public class LuckManager : MonoBehaviour 
{
	public static LuckManager Instance;
	private int luck = 20;
		
	void Awake()
	{
		Instance = this;
		setLuckToDefault();
	}
		
	void Update()
	{
	
	}

	public int getLuck()
	{
		return luck;
	}
	
	// Set a luck value
	public void setLuck(int _value)
	{
		luck = _value;
	}

	public void setLuckToDefault()
	{
		luck = 20;
	}
}
