/*
 * Runs the callback stored in funcCB at most once per assignment, because each call to
 * evtShowLight clears it after running it.
 */
using UnityEngine;
using System;

public class boxAnimationEvent : MonoBehaviour {


	[HideInInspector]
	public Action funcCB = null;

	public void evtShowLight(){
		if(funcCB != null){
			funcCB();
		}
		funcCB = null;
    }
}
