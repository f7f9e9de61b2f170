using UnityEngine;

public class BaseISingleton<T> : MonoBehaviour where T : BaseISingleton<T> {

	protected static T instance;

	public static T I{
		get{
						if (instance == null) {

								instance = (T) FindObjectOfType (typeof(T));
								if (instance == null) {
										Debug.LogError (typeof(T)+" is nothing");
								} else {
										instance.Init ();
								}
						} 

						return instance;
				}
	}

	public static T CreateInstance(bool dontDestroyOnLoad=false)
	{
		if(instance==null)
		{
			GameObject temp = new GameObject(typeof(T).Name,typeof(T));

			instance = temp.GetComponent<T>();

			if(dontDestroyOnLoad)
			{
				DontDestroyOnLoad(temp);
			}

			return instance;
		}

		return instance;

	}

	//在这个类的子类中, 请重载这个方法
	protected virtual void Init(){}

	protected virtual void Awake(){
		CheckInstance ();
	}

	protected bool CheckInstance(){
		if (this == I) {
				return true;
		} 

		Debug.Log("" + IsValid());


		//否则, 一定是场景中存在多个单例, 删除掉该物体以外的物体
		Destroy (gameObject);
		return false;

	}

	/// <summary>
	/// 单例是否有效
	/// </summary>
	/// <returns><c>true</c>, if instance is valid, <c>false</c> otherwise.</returns>
	public static bool IsValid(){
		return instance != null;
	}

	//子类要重写, 一定要进行这个事情
	protected virtual void OnDestroy(){
		// Clearing only when this is the registered object keeps a destroyed duplicate from wiping
		// the live instance.
		if (this == instance) {
			instance = null;
		}
	}
	
}
