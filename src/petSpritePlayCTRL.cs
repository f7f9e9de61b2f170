/*
 * When onWakeComplete is called, the assigned HeroObj plays its normal pet state once, and the
 * reference is then cleared so that later calls do nothing.
 */
using UnityEngine;

public class petSpritePlayCTRL : MonoBehaviour
{
    [SerializeField]
    private HeroObj petHero;
    public void onWakeComplete()
    {
        if (petHero)
        { 
            petHero.playNormalPet();
            petHero = null;
        }
    }
}
