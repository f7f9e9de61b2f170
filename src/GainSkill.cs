/*
 * A falling skill orb spawned by FightUI. On Start it reads the role level and unlocks every skill
 * whose openLevel has been reached. It then places itself at a random x, away from the player
 * unless the endless drop buff is active. Finally it picks a 1-based skill id that chooses its
 * material and that getSkillId returns.
 */
using UnityEngine;
using System.Collections;

public class GainSkill : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start by the role level.
    /// </summary>
    private int level = 60;

    /// <summary>
    /// Matched by index with skill. Level 15 unlocks the first three entries, so ids 1–3 become
    /// possible.
    /// </summary>
    private int[] openLevel = new int[8] {
     1,3,10,20,30,40,50,60
    };
    private int[] skill = new int[8]{
     101,102,103,105,104,106,107,108
    };
    float loopTime = 10f;
    /// <summary>
    /// openSkill is cleared and refilled with the unlocked skills on each call to Again; only
    /// its Count is used.
    /// </summary>
    System.Collections.ArrayList openSkill = new ArrayList();
    int skillId;

    public GameObject MainMaterial;
    public Material[] skillMaterial;
    /// <summary>
    /// Static, so it is shared by every orb and gives one reroll against repeating the previous
    /// orb's id. A repeat is still possible.
    /// </summary>
    static int LastId = 0;
    void Start()
    {
        level = DataPort.pet.GetRoleLv();
        Again();
    }

    void OpenLevel()
    {
        openSkill.Clear();
        for (int i = 0; i < openLevel.Length; i++)
        {
            if (openLevel[i] <= level)
            {
                openSkill.Add(skill[i]);
            }
        }
    }

    public void Again()
    {
        OpenLevel();
        float random = UnityEngine.Random.value;
        float posX = UnityEngine.Random.Range(-10f, 10f);
        float ChangePosX = 0;
        // 主角逗留时间超过10s 在背面掉落
        if (FightData.GetPlayer() && !FightData.IsEndLessbuff8)
        {
            ChangePosX = FightData.GetPlayer().transform.position.x;
            // Integer Range excludes the maximum. A player at x ≥ 10 gets -16…-9, and at x ≤ -10
            // gets 8…15. Otherwise the orb goes to -15…-11 or 11…15.
            if (ChangePosX >= 10)
            {
                posX = UnityEngine.Random.Range(-16, -8);

            }
            else if (ChangePosX <= -10)
            {
                posX = UnityEngine.Random.Range(8, 16);

            }
            else if (random <= 0.5)
            {
                posX = -10 - UnityEngine.Random.Range(1, 6);
            }
            else
            {
                posX = 10 + UnityEngine.Random.Range(1, 6);
            }

            // 10% 随机掉落
            if (random <= 0.1)
            {
                posX = UnityEngine.Random.Range(-13f, 13f);
            }

        }
        else
        {
            posX = UnityEngine.Random.Range(-13f, 13f);
        }
        gameObject.transform.position = new Vector3(posX, 0, gameObject.transform.position.z);
        Skill_LoopTime();
    }

    public void Skill_LoopTime()
    {
        // Gives 1 to openSkill.Count, so skillMaterial needs at least that many entries.
        skillId = UnityEngine.Random.Range(0, openSkill.Count) + 1;
        if (LastId == skillId)
        {

            skillId = UnityEngine.Random.Range(0, openSkill.Count) + 1;
        }
        // Teaching overrides: copy 1001 at the second-fight step forces skill 2 before wave 10,
        // and copy 1002 before teaching is complete forces skill 1 in waves up to 2.
        if (FightData.COPY_ID == 1001 && DataPort.user.data.teachID == TeachManager.DOINGID_SecondFigh && FightData.current < 10)
        {
            skillId = 2;
        }
        if (FightData.COPY_ID == 1002 && DataPort.user.data.teachID < TeachManager.teachComplete && FightData.current <= 2)
        {
            skillId = 1;
        }
        LastId = skillId;
        MainMaterial.GetComponent<Renderer>().material = skillMaterial[skillId - 1];
    }
    public int getSkillId()
    {
        return skillId;
    }
}
