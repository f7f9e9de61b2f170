/*
 * Caches Resources.Load results by path. A failed load is not cached, so it is tried again on the
 * next call.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceManager<T> where T : Object {


	Dictionary<string ,T> objects = null ;

	public ResourceManager()
	{
		objects = new Dictionary<string, T>();
	}

	/// <summary>
	/// 动态加载资源
	/// </summary>
	/// <returns>The load.</returns>
	/// <param name="key">Key.</param>
	public T Load(string key)
	{

		if(!(objects.ContainsKey(key)))
		{
			T target = Resources.Load<T>(key);

			if(target != null)
			{
				objects.Add(key , target);
			}else{
				return null ;
			}

		}

		return objects[key];
	}
	
	/// <summary>
	/// Only forgets the cache entry; the asset stays loaded until Clear unloads unused assets.
	/// </summary>
	public void UnLoad(string key)
	{
		if(objects.ContainsKey(key))
		{
			objects.Remove(key);
		}
	}

	public void Clear()
	{
		objects.Clear();
		
		Resources.UnloadUnusedAssets();

	}
	
	/// <summary>
	/// 资源个数
	/// </summary>
	/// <value>The length.</value>
	public int Length{
	
		get{ 
			return objects.Count ;
		}
	}

}
