/*
 * Scrolls the main texture sideways without end. An iTween value tween moves offset x from 0 to 1
 * over loopTime seconds through UpdateValue, and Complete restarts it with the same saved
 * settings.
 */
using UnityEngine;
using System.Collections;

public class LoopUV : MonoBehaviour {
	MeshRenderer mr;
	Vector2 offset;
	public float loopTime = 4f;
	Hashtable ht;
	// Use this for initialization
	void Start () {
		mr = gameObject.GetComponent<MeshRenderer>();
		offset = mr.material.mainTextureOffset;
		ht = new Hashtable ();
		ht.Add ("from", 0f);
		ht.Add ("to", 1f);
		ht.Add ("time", loopTime);
		ht.Add ("onupdate", "UpdateValue");
		ht.Add ("oncomplete", "Complete");
		iTween.ValueTo (gameObject, ht);
	}

	void UpdateValue(float v){
		offset.x = v;
		mr.material.mainTextureOffset = offset;
	}

	void Complete(){
		iTween.ValueTo (gameObject, ht);
	}
}
