using UnityEngine;
using AssetBundles;

#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.Animations;
#endif


public class CreatePrefab : MonoBehaviour {
}
