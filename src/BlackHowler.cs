/*
 * Builds a BlackHowler with random stats; Unity's int Random.Range excludes its maximum, so
 * strength is 4 or 5.
 */
using UnityEngine;

[System.Serializable]
public class BlackHowler : Character
{
    public BlackHowler()
    {
        species = Species.BlackHowler;
        happiness = Random.Range(60, 90);
        strength = Random.Range(4, 6);
        speed = Random.Range(1, 3);
        cunning = Random.Range(3, 6);
    }
    public BlackHowler(int _loyalty) : this()
    {
        loyalty = _loyalty;
    }
}
