/*
 * Builds a Chimpanzee with random stats and an optional loyalty; int Random.Range excludes its
 * maximum, so speed is 4 or 5.
 */
using UnityEngine;

[System.Serializable]
public class Chimpanzee : Character
{
    public Chimpanzee()
    {
        species = Species.Chimpanzee;
        happiness = Random.Range(50, 90);
        strength = Random.Range(4, 6);
        speed = Random.Range(4, 6);
        cunning = Random.Range(5, 8);
    }
    public Chimpanzee(int _loyalty) : this()
    {
        loyalty = _loyalty;
    }
}
