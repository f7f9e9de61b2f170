/*
 * Serializable level data: an asset holds waves, each with left and right lists of enemy prefabs
 * and counts. ValueRange draws a random float between min and max.
 */
using UnityEngine;

[System.Serializable]
public class ValueRange
{
    public float min;
    public float max;
    public float GetRange() {
        // Unity's float Random.Range includes both min and max.
        return Random.Range(min, max);
    }

    public float GetNegativeRange() {
        return GetRange() * (-1);
    }
}

[System.Serializable]
public class EnemyData
{
    public GameObject prefab;
}


[System.Serializable]
public class EnemyPack {
    public EnemyData enemy;
    public uint num;
}


[System.Serializable]
public class Wave
{
    public EnemyPack[] leftPackList;
    public EnemyPack[] rightPackList;
}

public class LevelAsset : ScriptableObject {
    public Wave[] waves;
}
