/*
 * Returns a random four-digit id from 1000 to 9998, because Unity's integer Random.Range excludes
 * the upper bound.
 */
using System;
using UnityEngine;

namespace DebugTools
{
    public class UIDMaker
    {
        public UIDMaker()
        {
        }
        
        static public int GetUID()
        {
            return UnityEngine.Random.Range(1000, 9999);
        }
    }
}
