/*
 * A pooled burst hit area that stays live for 1 s after Start or Show. Each enemy entering it
 * takes heavy damage equal to playerThump × addPerValue(102), and the screen shakes. NOTrigger
 * hides it, moves it to x = 50, and sets IsDelet so that SkillBurst can bring it back through
 * Show.
 */
using UnityEngine;

public class SkillBurstTrigger : MonoBehaviour {

    private long thump;
    public bool IsDelet = false;

	// Use this for initialization
	void Start () {
        Invoke("NOTrigger", 1f);
        Thump();
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "enemy" && !IsDelet)
        {
            // Recomputed on every hit: playerThump 200 with addPerValue 1.5 gives 300, with the
            // fraction cut off by the cast to long.
            Thump();
            other.gameObject.GetComponent<EnemyController>().DelHP(thump, HitType.Heavy);
            GameUtils.ShakeScreen();
        }
    }

    private void NOTrigger()
    {
        gameObject.SetActive(false);
        gameObject.transform.position = new Vector3(50,gameObject.transform.position.y,gameObject.transform.position.z);
        IsDelet = true;
    }

    private void Thump()
    {
        if (GameObject.FindWithTag("Player").GetComponent<PlayerController>())
        {
            thump = (long)(LevelDataInit.playerThump * FightData.GetSkillData(102).addPerValue());
        }
    }

    //再次显示
    public void Show()
    {
        gameObject.SetActive(true);
        IsDelet = false;
        Invoke("NOTrigger", 1f);
        Thump();
    }
}
