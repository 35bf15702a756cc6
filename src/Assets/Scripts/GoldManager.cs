/*
 * Shows the spendable gold total in the Text on this GameObject, padded by Utils.fillZerosLabel to
 * four places. Gold and goldEarnedTotal are static, so they outlast the component. Earning raises
 * both totals, while spending lowers only Gold.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldManager : MonoBehaviour 
{
	public static GoldManager Instance = null;
	public static int Gold; //Puede ser gastado
	public static int goldEarnedTotal; //Acumulador de monedas
	public int goldSpent;

	private Text text;

	void Start()
	{
		goldSpent = 0;

		// Awake has already cached text, so it can be written here.
		text.text = Utils.fillZerosLabel(Gold, 4) + Gold;
	}

	void Awake() 
	{
		Instance = this;
		text = GetComponent<Text>();
	}
	
	void Update () 
	{
		
	}

	public void addGold(int _amount)
	{
		Gold += _amount;
		goldEarnedTotal += _amount;

		text.text = Utils.fillZerosLabel(Gold, 4) + Gold;
	}

	public void removeGold(int _amount)
	{
		Gold -= _amount;
		text.text = Utils.fillZerosLabel(Gold, 4) + Gold;
	}
	
	public int getGold()
	{
		return Gold;
	}
}
