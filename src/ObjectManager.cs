/*
 * Tracks GameObjects by instance ID. CreateObject and AddObject register an object, attach a
 * DelSelf that points back here and raise EvAdd with the whole dictionary. Delete unregisters the
 * object and raises EvDec.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class ObjectManager {
    Dictionary<int, GameObject> objects;
    public event Action<Dictionary<int,GameObject>> EvAdd;
    public event Action<Dictionary<int,GameObject>> EvDec;

    public ObjectManager() {
        objects = new System.Collections.Generic.Dictionary<int, GameObject>();
    }

    public GameObject CreateObject(GameObject prefab, Vector3 position, Quaternion rotation) {
        GameObject obj = (GameObject)GameObject.Instantiate(prefab, position, rotation);
        // Dictionary.Add throws on an ID that is already registered, so an object cannot be added
        // twice.
        objects.Add(obj.GetInstanceID(), obj);

		DelSelf delSelf = obj.AddComponent<DelSelf>();
		delSelf.om = this;

        if(EvAdd != null )EvAdd(objects);
        
        return obj;
    }

    public void AddObject(GameObject go){
		objects.Add(go.GetInstanceID(), go);
		DelSelf delSelf = go.AddComponent<DelSelf>();
		delSelf.om = this;
		if(EvAdd != null )EvAdd(objects);
    }

    public void Delete(GameObject go) {
        int id = go.GetInstanceID();
        if (objects.ContainsKey(id)) objects.Remove(id);
        // EvDec is raised even when the object was not registered.
        if(EvDec != null )EvDec(objects);
    }

    public int Length {
        get {
            return objects.Count;
        }
    }

    /// <summary>
    /// Empties the dictionary without raising EvDec or destroying any objects.
    /// </summary>
    public void CleanAllObjects() {
        objects.Clear();
    }
    
    public Dictionary<int, GameObject> GetObjects() {
        return objects;
    }
}
