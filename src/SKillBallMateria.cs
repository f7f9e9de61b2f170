/*
 * Plays the hit sound and applies the material for a 1-based skill id, so id 1 uses
 * skillMaterial[0].
 */
using UnityEngine;

public class SKillBallMateria : MonoBehaviour {

    public GameObject MainMaterial;
    public Material[] skillMaterial;

    public void SetMaterial(int skillId)
    {
        SoundManage.single.PlaySoundEF(SoundManage.BLCclik_EFHIT);
        MainMaterial.GetComponent<Renderer>().material = skillMaterial[skillId - 1];
    }
}
