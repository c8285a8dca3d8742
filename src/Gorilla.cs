/*
 * Builds a Gorilla with random stats; strength comes out 8 or 9, since int Random.Range excludes
 * its maximum.
 */
using UnityEngine;

[System.Serializable]
public class Gorilla : Character
{
    public Gorilla()
    {
        species = Species.Gorilla;
        happiness = Random.Range(30, 80);
        strength = Random.Range(8, 10);
        speed = Random.Range(1, 3);
        cunning = Random.Range(4, 7);
    }
    public Gorilla(int _loyalty) : this()
    {
        loyalty = _loyalty;
    }
}
