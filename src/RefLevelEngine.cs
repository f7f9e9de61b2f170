/*
 * Exposes a LevelEngine reference that is set in the inspector.
 */
using UnityEngine;

public class RefLevelEngine : MonoBehaviour {
    public LevelEngine levelEngine; 
}
