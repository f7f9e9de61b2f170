/*
 * Stationary enemy that spawns at a fixed horizontal edge and stays put. On Start it takes a side
 * from the shared AIData.InSituX, alternating sides for each later instance. Once grounded it
 * freezes its body. All AI hooks and Hurt_Death are empty.
 */
using UnityEngine;
using AIState;

public class AI_InSitu : AI_Base {

    void Start () {
        // The first instance picks -16 or 16 at random; each later one negates the stored value,
        // for example 16, then -16, then 16.
        if(AIData.InSituX == 0)
        {
            if (Random.value <= 0.5f)
            {
                AIData.InSituX = -16;
            }
            else
            {
                AIData.InSituX = 16;
            }
        }
        else
        {
            AIData.InSituX = -AIData.InSituX;
        }
        _transform = gameObject.transform;
        transform.position = new Vector2(AIData.InSituX, transform.position.y);
        InitFace();
        IsInSitu = true;
        InItTbEmeny();

    }

    /// <summary>
    /// 静止 死亡
    /// </summary>
    public override void Hurt_Death()
    {
       
    }
    
    void Update () {
        Ground();
        JudgeMaxX();

        // Making the body kinematic once it lands stops physics from moving it further.
        if (IsGround && !_rigidbody.isKinematic)
        {
            _rigidbody.isKinematic = true;
        }
    }
    
	public override void AI1()
	{

	}
	
	public override void AI2()
	{
		
	}

	public override void AI3()
	{
		
	}

	public override void AI4()
	{
		
	}

	public override void AI5()
	{
		
	}

}
