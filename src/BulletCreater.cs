/*
 * Turret that instantiates its bullet prefab every fireTime seconds while playing, copying speed
 * and damage onto the bullet. Subclasses can block shots through CanFire and extend Fire.
 */
using UnityEngine;

public class BulletCreater : MonoBehaviour,IPlayController {

	public GameObject bullet;
	public float bulletSpeed;
	public float bulletDamage;
	public float fireTime;
	private float curFireTime;

	GameObject targetEnemy;

	bool isPlay = true;

	// Use this for initialization
	void Start () {
		GameGlobal.om_item_manager.AddObject (this.gameObject);
		curFireTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isPlay) {
			return;
		}
		// The timer is not reset while CanFire is false, so a blocked shot fires on the first
		// frame it is allowed. Any time beyond fireTime is discarded when the timer resets.
		if (curFireTime < fireTime) {
			curFireTime += Time.deltaTime;
		} else {
			if(CanFire())
			{
				Fire();
				curFireTime = 0;
			}
		}
	}

	protected virtual bool CanFire(){
		return true;
	}

	protected virtual GameObject Fire(){
		GameObject bulletGo = (GameObject)Object.Instantiate (bullet, transform.position, transform.rotation);
		BaseBulletMove bbm = bulletGo.GetComponent<BaseBulletMove> ();
		bbm.speed = bulletSpeed;
		bbm.damage = bulletDamage;
		return bulletGo;
	}


	public void Game_Pause(){
		isPlay = false;
	}

	public void Game_Resume(){
		isPlay = true;
	}

	public virtual  void Game_Win(){
		isPlay = false;
	}

	public virtual void Game_Over(){
		isPlay = false;
	}
}
