/*
 * Computes spawn points at height createY inside the band from minX to maxX. Points are either
 * packed by an object's bounds width or placed in ten fixed parts. Indexes beyond the band's
 * capacity wrap with a modulo, so they reuse the same columns.
 */
using UnityEngine;


public static class CreatePosMaker
{
    public static float createY = 20;

    /// <summary>
    /// Half the band width (6 with the defaults), not the band's midpoint coordinate.
    /// </summary>
    public static float r_center
    {
        get { return (maxX - minX) / 2.0f; }
    }
    public static float l_center
    {
        get
        {
            return r_center * -1.0f;
        }
    }
    const int part_num = 10;
    const int half_part_num = part_num / 2;
    static float minX = 5.0f;
    static float maxX = 17.0f;

    public static Vector3 GetPosIndex(int index, Bounds bounds)
    {
        // Number of whole object widths that fit: with extents.x 1.5 this is 4, so index 5 wraps
        // to 1 and lands at x = 5 + 3 + 1.5 = 9.5.
        int xn = (int)((maxX - minX) / (bounds.extents.x * 2));
        if (xn > 0 && index >= xn)
        {
            index %= xn;
        }
        return new Vector3(minX + bounds.extents.x * index * 2 + bounds.extents.x, createY, 0);
    }
    public static Vector3 GetPosIndex(int index, Bounds bounds, float scale)
    {
        Vector3 bs = bounds.extents * scale;
        Vector3 vec;
        int xn = (int)((maxX - minX) / (bs.x * 2));
        if (xn != 0)
        {
            if (index >= xn)
            {
                index %= xn;
            }
            vec = new Vector3(minX + bs.x * index * 2 + bs.x, createY, 0);
        }
        else
        {
            // When the scaled object is wider than the band, x is half the band width, 6, instead
            // of a slot.
            vec = new Vector3((maxX - minX) * 0.5f, createY, 0);
        }
        return vec;
    }
    public static Vector3 GetHalfPosIndex(int index, Bounds bounds, float scale)
    {
        Vector3 bs = bounds.extents * scale;
        // Slots step by half an object width; with a scaled extent of 2 this gives 12/2-1 = 5
        // slots, at x = 7, 9, 11, 13, 15.
        int max_index = (int)((maxX - minX) / (bs.x)) - 1;
        index %= max_index;
        Vector3 vec = new Vector3(minX + bs.x * (index + 1), createY, 0);
        return vec;
    }
    public static Vector3 GetHalfPosIndex2(int index, Bounds bounds, float scale)
    {
        Vector3 bs = bounds.extents * scale;
        int max_index = (int)((maxX - minX) / (bs.x * 2));
        Vector3 vec;
        // Rows of max_index slots alternate, with odd rows shifted half a width: with scaled
        // extent 2 (3 slots), index 1 sits at x 11 and index 4 at x 13.
        if (index / max_index % 2 == 1)
        {
            index %= max_index;
            vec = new Vector3(minX + bs.x * (index + 1) * 2, createY, 0);
        }
        else
        {
            index %= max_index;
            vec = new Vector3(minX + bs.x * index * 2 + bs.x, createY, 0);
        }
        return vec;
    }

    public static Vector3 GetBornPosition(int index)
    {
        // The band splits into ten parts of 1.2; slots are two parts apart and start half a part
        // in, giving five per side.
        float xpart = (maxX - minX) / (float)part_num;
        float halfpart = xpart/2.0f;
        float fullpart = xpart * 2.0f;
        int hindex = index % half_part_num;
        Vector3 allpos = new Vector3(0, createY, 0);
        // Every five indexes the side switches: 0-4 run rightward from 5.6, 5-9 run leftward from
        // 16.4, and so on alternating.
        if ((index / half_part_num) % 2 == 1)
        { // 右邊放置
            allpos.x = maxX - halfpart - fullpart * hindex;
        }
        else
        {
            allpos.x = minX + halfpart + fullpart * hindex;
        }
        return allpos;

    }
}
