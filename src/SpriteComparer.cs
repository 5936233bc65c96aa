/*
 * Orders sprites by ascending priority and breaks ties by ascending id, so sprites of equal
 * priority keep their creation order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpriteComparer : IComparer<DraveviaSprite>
{
    public int Compare(DraveviaSprite a, DraveviaSprite b) 
    {
        if (a.priority < b.priority)
            return -1;
        else if (a.priority > b.priority)
            return +1;
        else if (a.id < b.id)
            return -1;

        return +1;
    }
}
