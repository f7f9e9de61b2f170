/*
 * Logs on Move and ignores further Move calls until a five-second delay clears isMove.
 */
using UnityEngine;

public class MoveTest : BaseMoveScript 
{	
	public override void Init(){
		
	}
	
	public override void Target(){
		Debuger.Log("target");
	}

	public override void Move(){
		if(isMove)return;
		isMove = true;
		Debuger.Log("Move");
		GameUtils.DelayRun(this,5,()=>{
			isMove = false;
		});
	}
}
