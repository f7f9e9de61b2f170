using UnityEngine;

public class Case : MonoBehaviour {

	public GameObject coinPrefab;
	public uint num = 0;
	public float delayTime;

	float curTime;

	// Use this for initialization
	void Start () {
		// Starting at delayTime makes the first coin spawn on the first Update instead of after
		// one delay.
		curTime = delayTime;
	
	}
	
	// Update is called once per frame
	void Update () {
		if (num > 0) {

			curTime += Time.deltaTime;

			if(curTime >= delayTime)
			{
				// Subtracting rather than zeroing keeps the leftover time, so the spawn rate does
				// not drift with frame length.
				curTime -= delayTime;
				Instantiate(coinPrefab, transform.position, Quaternion.identity);
				num--;
			}
		}else
		{
			Destroy(gameObject, 1);
		}

	}

}
