/*
 * Places an enemy at a spawn point each time it is enabled. The point depends on the first set
 * flag in a fixed order of enemy kinds, and most kinds enter at x 9.5 at a random height.
 */
using UnityEngine;

public class EnemyStartPosition : MonoBehaviour {

	private Vector2 startPos;

	public bool isUnderground;
	public bool isDiagonal;
	public bool isBallons;
	public bool isDigger;
	public bool isFlying;
	public bool isFlyingPlat;
	public bool isWalker = true;
	public float minY = 2.0f;
	public float maxY = 6.0f;
	public float minXunder = -3.0f;
	public float maxXunder = 5.6f;
	public float minYdiagonal = 7.0f;
	public float maxYdiagonal = 10.0f;
	public float minXBallon = 4.5f;
	public float maxXBallon = 6.5f;
	public float minXDigger = 2.0f;
	public float maxXDigger = 5.6f;
	public float minYFlying = 2.0f;
	public float maxYFlying = 5.6f;
	
	private void OnEnable () {
		toStartPos();
	}
	
	private void Update () {
	
	}
	
	public void toStartPos(){
		// isWalker defaults to true and is tested first, so the other flags apply only once it is
		// cleared.
		if (isWalker){
			transform.position = new Vector2(9.5f, 0);
		}else if (isUnderground){
			transform.position = new Vector2(Random.Range(minXunder, maxXunder), -2.5f);
		}else if (isDiagonal){
			transform.position = new Vector2(9.5f, Random.Range(minYdiagonal, maxYdiagonal));
		}else if (isBallons){
			transform.position = new Vector2(Random.Range(minXBallon, maxXBallon), 8.6f);
		}else if (isDigger){
			Utils.DebugLog("Calling Digger");
			transform.position = new Vector2(Random.Range(minXDigger, maxXDigger), -0.42f);
		}else if (isFlying){
			transform.position = new Vector2(9.5f, Random.Range(minYFlying, maxYFlying));
		}else if (isFlyingPlat){
			// The integer overload leaves out the upper bound, giving 1, 2 or 3, one per platform
			// case.
			int random = Random.Range (1, 4);
			switch (random) {
				case 1:
					transform.position = new Vector2(9.5f, BigCrowLocations.Instance.getSpacePos(BigCrowLocations.Instance.PLAT2).y);
					break;
				case 2:
					transform.position = new Vector2(9.5f, BigCrowLocations.Instance.getSpacePos(BigCrowLocations.Instance.PLAT3).y);
					break;
				case 3:
					transform.position = new Vector2(9.5f, BigCrowLocations.Instance.getSpacePos(BigCrowLocations.Instance.PLAT4).y);
					break;
			}
		}else {
			// With no flag set, the enemy enters at x 9.5 at a height between minY and maxY.
			transform.position = new Vector2(9.5f, Random.Range(minY, maxY));
		}
	}
}
