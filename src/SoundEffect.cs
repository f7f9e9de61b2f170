/*
 * Holds audio clips assigned in the Inspector, one field per game sound, with no behaviour of its
 * own.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour {


    public AudioClip coin;
    public AudioClip chest;
    public AudioClip tower_hit;
    public AudioClip tower_explode;
    public AudioClip scroll;
    public AudioClip hit;
    public AudioClip win;
    public AudioClip lose;
}
