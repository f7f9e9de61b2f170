using UnityEngine;

public class Single<T> : MonoBehaviour where T : Single<T>
{
    private static T instance;

    public static T I
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    // When none exists, it logs and returns null, and the next access searches
                    // again.
                    Debuger.LogError(typeof(T) + " is nothing");
                }
                else
                {
                    instance.Init();
                }
            }
			return instance;
		} 
	} 

    protected virtual void Awake()
    {
        CheckInstance();
    }

    protected virtual void Init()
    {

    }

    protected bool CheckInstance()
    {
        if (this == I)
            return true;
        // Destroy(this) removes only this component, not its GameObject.
        Destroy(this);
        return false;
    }

    public static bool IsValid()
    {
        return instance != null;
    }

    protected virtual void OnDestroy()
    {
        if (this == instance)
        {
            instance = null;
        }
    }
}
