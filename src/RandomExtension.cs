using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random helpers on top of UnityEngine.Random, so they follow its seed.
/// </summary>
public static class RandomExtension
{
    /// <summary>
    /// True with the given probability, e.g. 0.25 is true about one time in four.
    /// </summary>
    public static bool WeightedBool(float chance)
    {
        return Random.value < chance;
    }

    /// <summary>
    /// Roulette wheel selection: an index drawn in proportion to its weight. Weights need not sum
    /// to 1; zero or negative weights are never drawn. If no weight is positive, every index is
    /// equally likely.
    /// </summary>
    public static int FitnessProportionateSelection(float[] weights)
    {
        float totalWeight = 0f;
        int lastPositiveIndex = -1;
        for (int index = 0; index < weights.Length; index++)
        {
            if (weights[index] > 0f)
            {
                totalWeight += weights[index];
                lastPositiveIndex = index;
            }
        }

        if (lastPositiveIndex < 0)
            return Random.Range(0, weights.Length);

        float pick = Random.value * totalWeight;
        for (int index = 0; index < weights.Length; index++)
        {
            if (weights[index] <= 0f)
                continue;
            if (pick < weights[index])
                return index;
            pick -= weights[index];
        }
        // Random.value can be exactly 1, and rounding can leave a sliver past the last weight.
        return lastPositiveIndex;
    }

    /// <summary>
    /// Throws on an empty array.
    /// </summary>
    public static T GetRandomItem<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    /// <summary>
    /// Throws on an empty list.
    /// </summary>
    public static T GetRandomItem<T>(this List<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }
}
