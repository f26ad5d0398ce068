/*
 * Spawns a random coin shape prefab at this position and links it back here. Five seconds after
 * its coins run out, it destroys that shape and spawns another random one.
 */
using UnityEngine;

public class RandomCoins : MonoBehaviour
{
	public GameObject[] coinShapes;
	private GameObject currentShape;
	private CoinShape CoinShapeScript;
	
	void Awake()
	{
		// Random.Range with ints excludes the upper bound, so every prefab index it returns is
		// valid.
		int selectShape = UnityEngine.Random.Range(0, coinShapes.Length);
		CreateShape(selectShape);
	}
	
	public void CoinsEnded()
	{
		Invoke("RecreateShape", 5);
	}
	
	void RecreateShape()
	{
		Destroy(currentShape);
		int selectShape = UnityEngine.Random.Range(0 , coinShapes.Length);
		CreateShape(selectShape);
	}
	
	void CreateShape(int selectShape)
	{
		currentShape = Instantiate(coinShapes[selectShape]) as GameObject;
		currentShape.transform.position = gameObject.transform.position;
		CoinShapeScript = currentShape.GetComponent<CoinShape>();
		CoinShapeScript.randomCoins = this;
	}
}
