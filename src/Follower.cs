/*
 * Makes the fairy trail its target with Lerp smoothing and flip horizontally to face it. Start
 * copies fire time, damage and bullet count from LevelDataInit into the FairyBulletCreater on the
 * same object. Update reads target every frame, so InitTarget must be called before the first
 * Update.
 */
using UnityEngine;

public class Follower : MonoBehaviour {

	[HideInInspector]
	public GameObject target;
	public Vector3 offset;
	public float speed;
	private Transform transf;
	private float orginScaleX;
	private Vector3 vecScale;

	void Start () {
		transf = transform;
		orginScaleX = transf.localScale.x;
		vecScale = transf.localScale;
		InitFairyVars();
	}

	public void InitTarget( GameObject go ) {
		target = go;
	}

	/// <summary>
	/// Inits the fairy vars. 从配置表中把精灵的属性读取到脚本中配置
	/// </summary>
	private void InitFairyVars() {
		
		FairyBulletCreater fbc = gameObject.GetComponent<FairyBulletCreater>();
		// 开火时间 攻击力 攻击范围
		fbc.fireTime = LevelDataInit.fairyTime;
		fbc.bulletDamage = LevelDataInit.fairyDamage;
		fbc.times = LevelDataInit.fairyBulletNum;
	}
	
	// Update is called once per frame
	void Update () {
		// Moves a fraction deltaTime*speed of the remaining gap each frame. With speed 5 at 60
		// fps, that is about 8% per frame, easing in rather than snapping.
		transf.position = Vector3.Lerp(transf.position, target.transform.position + offset, Time.deltaTime * speed);

		// 判断新位置长度 如果新位置大于目标位置 则转向
		if(transf.position.x > target.transform.position.x) {
			vecScale.x = orginScaleX * -1;
		}else{
			vecScale.x = orginScaleX;
		}
		transf.localScale = vecScale;
	}

}
