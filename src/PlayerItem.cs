/*
 * A dropped equipment item: Run sets its sprite, lines the collider bottom up with the sprite, and
 * launches it with a horizontal speed from distance, whose sign GameUtils.Rate picks, and an
 * upward speed from high. Start also calls Run, so it runs twice when spawned by Hit.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviour {

	public Rigidbody2D rigid ;
	
	public SpriteRenderer sr ;
	
	public BoxCollider2D bc ;

	public ValueRange distance ;
	
	public ValueRange high ;

	public Sprite sp ;
	
	// Use this for initialization
	void Start () 
	{
		Run() ;
	}
	
	/// <summary>
	/// 计算碰撞范围, 并设置物体为初始状态
	/// </summary>
	public void Run()
	{
		sr.sprite = sp ;
		
		Vector2 offsetVec2 = bc.offset ;

		float scale = Mathf.Abs(transform.localScale.y);

		// Half-height difference in local units, for example sprite extents 2, box extents 0.5 and
		// scale 1 give 1.5, then negated to -1.5, so the box bottom meets the sprite bottom.
		offsetVec2.y = ((sr.bounds.extents.y ) / scale - (bc.bounds.extents.y ) / scale );
		
		offsetVec2.y *= -1 ;
		
		bc.offset = offsetVec2 ; 
		// 设置物体为初始状态 : 初始速度
		rigid .velocity = new Vector2(
			GameUtils.Rate(0.5f)?distance.GetRange():distance.GetNegativeRange()    ,high.GetRange()
		);
	}
	
	/// <summary>
	/// One second after touching ground, the item flashes five times and then destroys itself.
	/// </summary>
	void OnCollisionEnter2D (Collision2D collision){
		
		if (collision.gameObject.CompareTag("ground"))
		{
			
			GameUtils.DelayRun(this , 1 , ()=>{
				
				gameObject.AddComponent<FlashDestroy>().Flash( sr ,5 , 0.35f ,()=>{
					
					Destroy(gameObject);
					
				});
				
			});
			
		}
		
	}
}
