/*
 * Maps an enemy index to a spawn point at height 20. Non-positive indexes get x 0, and indexes
 * above 16 are clamped to 16. Indexes run 1.76 apart with a jump across the middle between 8 and
 * 9.
 */
using UnityEngine;

public static class CreatePosition
{

    const float createY = 20;
    const float offsetCenterX = 3.44f;
    const float enemyOffset = 1.76f;

    const int maxpos = 16;
    const int middlePos = 8;

    public static Vector3 GetPosition(int index) 
    {
        if (index <= 0)
        {
            return new Vector3(0f, createY, 0);
        }

        int mul;
        float offset = offsetCenterX;

        if(index > maxpos){
            index = maxpos;
        }

        // Index 9 gives mul 0 and x = 3.44 + 0.88 = 4.32; index 8 gives mul -1 and x = -3.44 -
        // 1.76 + 0.88 = -4.32.
        mul = index - middlePos - 1;

        if (index <= middlePos)
        {
            offset *= -1;
        }

        offset += mul * enemyOffset;
        offset += 0.88f;

        return new Vector3(offset, createY, 0);
    }

}
