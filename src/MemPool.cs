/*
 * Recycles instances of T. Create takes a queued object or builds a new one and records it by hash
 * code, and Delete drops that record and queues the object for reuse.
 */
using System;
using System.Collections.Generic;

public class MemPool<T> where T : new() {
    System.Collections.Generic.Dictionary<int, T> pool;
    System.Collections.Generic.Queue<T> trash;
	System.Action Alloctor ;

    public MemPool() {
        pool = new Dictionary<int, T>();
        trash = new Queue<T>();
    }

    public T Create() {
        T obj;

        if (trash.Count > 0) {
            obj = trash.Dequeue();
        }
        else 
        {
			obj =  new T();
        }

        // Dictionary.Add throws if another live object has the same hash code.
        pool.Add(obj.GetHashCode(), obj);
        return obj;
    }

    public void Delete(T obj) {
        if (pool.ContainsKey(obj.GetHashCode())) {
            pool.Remove(obj.GetHashCode());
        }
        trash.Enqueue(obj);
    }

    public void Clear() {
        trash.Clear();
        pool.Clear();
    }
}
