/*
 * Moves the object along a sine wave around its starting x (BeginLR) or y (BeginFly), advancing
 * `step` radians each frame in Update. Only one motion runs at a time: a Begin call is ignored
 * until EndFly clears the action. Because the step is per frame, speed depends on frame rate; with
 * step 0.1 one full cycle takes about 63 frames. EndFly leaves the object wherever it is in the
 * cycle.
 */
using UnityEngine;

public class FlyFloat : MonoBehaviour {

	/// <summary>
	/// 振幅
	/// </summary>
	public float scale = 0.5f;
	/// <summary>
	/// The step.
	/// </summary>
	public float step = 0.1f;
	private float inity;
	
	private float initx;
	
	private float loop;
	private System.Action flyAction;
	public void BeginLR() {
		if(flyAction != null) return;
		this.loop = 0;
		this.initx = transform.position.x;
		flyAction = new System.Action(()=> {
			Vector3 pos = transform.position;
			pos.x = Mathf.Sin(loop)*scale + initx;
			transform.position = pos;
			loop += step;
		});
	}
	
	public void BeginFly() {
		if(flyAction != null) return;
		
		this.loop = 0;
		this.inity = this.transform.position.y;
		flyAction = new System.Action(()=>{
			Vector3 pos = transform.position;
			pos.y = Mathf.Sin(loop)*scale + inity;
			transform.position = pos;
			loop += step;
		});
	}
	
	public void EndFly() {
		flyAction = null;
	}
	
	void Update () {
		if(flyAction != null) {
			flyAction();
		}
	}
}
