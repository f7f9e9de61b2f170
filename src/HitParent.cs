/*
 * Empty virtual hooks that a subclass overrides to receive 2D collision events along with the
 * child part involved.
 */
using UnityEngine;

public class HitParent : MonoBehaviour
{
    public virtual void ChildCollisionEnter2D(Collision2D collision, Transform part)
    {

    }

    public virtual void ChildCollisionStay2D(Collision2D collision, Transform part)
    {

    }

    public virtual void ChildCollisionExit2D(Collision2D collision, Transform part)
    {

    }
    
}
