/*
 * Builds a Bonobo with random stats, for example happiness 60 to 94, since int Random.Range
 * excludes its maximum.
 */
using UnityEngine;

[System.Serializable]
public class Bonobo : Character
{
    public Bonobo()
    {
        species = Species.Bonobo;
        happiness = Random.Range(60, 95);
        strength = Random.Range(4, 6);
        speed = Random.Range(3, 6);
        cunning = Random.Range(4, 8);
    }
    public Bonobo(int _loyalty) : this()
    {
        loyalty = _loyalty;
    }
}
