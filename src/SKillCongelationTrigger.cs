/*
 * Runs a timed three-stage ice effect on one frozen enemy. GetIceArray must be called before
 * Start, since Start reads the array; the array needs at least three prefabs. Start places stage 0
 * and scales it. After 0.3 s, AddStay adds stage 1. After StayTime − 0.3 s more, Away swaps stage
 * 1 for stage 2. After a further 0.3 s, DeletXg removes stage 2 and this component, so the whole
 * run lasts StayTime + 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class SKillCongelationTrigger : MonoBehaviour {

	private GameObject[] IceArray;
	private float StayTime;
    private float ScaleX = 1f;
    private float ScaleY = 1f;
	GameObject[] Storage = new GameObject[3];
	private bool IsDragon;
	/// <summary>
	/// Spot where every ice stage spawns; set once in Start.
	/// </summary>
	private Vector3 _Position;

    public void GetIceArray(GameObject[] _arr,bool _IsDragon = false)
	{
		IceArray = _arr;
        IsDragon = _IsDragon;
	}

	// Use this for initialization
	void Start () {
        _Position = gameObject.transform.position;
        if(IsDragon)
		{
            float _ceil = 2f;
            // The dragon offset moves the ice 2 units toward x = 0. For example, x = 5 gives 3, x
            // = −3 gives −1, and x = 0 gives 2.
            if(gameObject.transform.position.x > 0)
            {
                _ceil = -2f;
            }
            _Position = new Vector3(gameObject.transform.position.x + _ceil, gameObject.transform.position.y, gameObject.transform.position.z);
		}

		StayTime = FightData.SkillTimes (107);
		Storage [0] = FightData.NewInstantiate (IceArray [0], _Position);
		Storage [0].AddComponent<SkillIceTrigger> ().GetIceAndEnemy (this.gameObject);
        // Must run after Storage[0] exists, because it writes that object's scale; the later
        // stages reuse ScaleX and ScaleY.
        SetScale();
		StartCoroutine ("AddStay");
	}

    private void SetScale()
    {
        if (!IsDragon)
        {
            if (gameObject.GetComponent<AI_Base>().EnemyId() == 9001)
            {
                ScaleX = 2;
                ScaleY = 2;
            }
            else
            {
                // Sprite pixel size times 0.01 gives the scale, so a 150 × 200 px sprite gives ice
                // scaled 1.5 × 2.
                ScaleX = gameObject.GetComponent<SpriteRenderer>().sprite.rect.width * 0.01f;
                ScaleY = gameObject.GetComponent<SpriteRenderer>().sprite.rect.height * 0.01f;
            }
        }
        else
        {
            ScaleX = 2;
            ScaleY = 2;
        }
        Storage[0].transform.localScale = new Vector2(ScaleX, ScaleY);
    }

	IEnumerator AddStay()
	{
		yield return new WaitForSeconds(0.3f);
		Storage [1] = Instantiate(IceArray[1],_Position,Quaternion.identity) as GameObject;
		Storage [1].AddComponent<SkillIceTrigger> ().GetIceAndEnemy (this.gameObject);
        Storage[1].transform.localScale = new Vector2(ScaleX, ScaleY);
		StartCoroutine ("Away");
	}

	IEnumerator Away()
	{
		yield return new WaitForSeconds(StayTime - 0.3f);
        Storage[2] = FightData.NewInstantiate(IceArray[2], _Position);
		Storage [2].AddComponent<SkillIceTrigger> ().GetIceAndEnemy (this.gameObject);
        Storage[2].transform.localScale = new Vector2(ScaleX, ScaleY);
		// Stage 1 is removed only once stage 2 is in place.
		Destroy (Storage[1]);
		StartCoroutine ("DeletXg");
	}

	IEnumerator DeletXg()
	{
		yield return new WaitForSeconds (0.3f);
		Destroy (this);
		Destroy (Storage[2]);
	}
}
