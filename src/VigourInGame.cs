/*
 * Shows an integer vigour value in the assigned UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class VigourInGame : MonoBehaviour {

    public Text num;

    public void SetVigourValue(int value){
        num.text = value.ToString();
    }
}
