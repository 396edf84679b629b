/*
 * The constructor clamps the base chance and starts the current chance there. Each RandomResult
 * call compares Random.value against the current chance and then either resets it or raises it.
 */
using UnityEngine;

/// <summary>
/// 概率递增的随机：未命中时累加概率，命中后恢复基础概率。
/// </summary>
public class RandomUtil
{
    private float baseProbability;
    private float increment;
    private float probability;

    public RandomUtil(float baseProbability, float increment)
    {
        BaseProbability = baseProbability;
        this.increment = increment;
    }

    private float BaseProbability
    {
        get { return baseProbability; }
        set
        {
            baseProbability = Mathf.Clamp01(value);
            // Setting the base also resets the current chance to that base.
            Probability = BaseProbability;
        }
    }

    private float Increment
    {
        get { return increment; }
    }

    private float Probability
    {
        get { return probability; }
        set { probability = Mathf.Clamp01(value); }
    }

    public bool RandomResult()
    {
        bool hit = false;
        float roll = Random.value;
        if (roll < Probability)
        {
            hit = true;
            Probability = BaseProbability;
        }
        else
        {
            // With a base of 0.1 and an increment of 0.2, the chance goes 0.1, 0.3, 0.5 over two
            // misses, then back to 0.1 after a hit. The clamp stops it at 1.
            Probability += Increment;
        }
        return hit;
    }
}
