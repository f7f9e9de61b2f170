using UnityEngine;

public class LayerTest : MonoBehaviour
{
	public LayerTest ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// Logs layers 0 to 9. Layers without a name log an empty string.
		for (int i = 0; i < 10; ++i)
		{
			Debuger.Log("Layer Name [" + i + "]" + LayerMask.LayerToName(i));
		}
		gameObject.layer = LayerMask.NameToLayer("Player");
	}

	void PrintLayer(string layername)
	{
		Debuger.Log (layername + " : " + LayerMask.NameToLayer(layername));
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
