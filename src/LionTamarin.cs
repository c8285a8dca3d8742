/*
 * Builds a LionTamarin with random stats; Random.Range(1, 2) excludes its maximum, so strength is
 * always 1.
 */
using UnityEngine;

[System.Serializable]
public class LionTamarin : Character
{
    public LionTamarin()
    {
        species = Species.LionTamarin;
        happiness = Random.Range(60, 90);
        strength = Random.Range(1, 2);
        speed = Random.Range(7, 9);
        cunning = Random.Range(2, 5);
    }
    public LionTamarin(int _loyalty) : this()
    {
        loyalty = _loyalty;
    }
}
