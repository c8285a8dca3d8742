/*
 * Builds a Mandrill with random stats; Random.Range(4, 5) excludes its maximum, so strength is
 * always 4.
 */
using UnityEngine;

[System.Serializable]
public class Mandrill : Character
{
    public Mandrill()
    {
        species = Species.Mandrill;
        happiness = Random.Range(30, 80);
        strength = Random.Range(4, 5);
        speed = Random.Range(7, 9);
        cunning = Random.Range(2, 5);
    }
    public Mandrill(int _loyalty) : this()
    {
        loyalty = _loyalty;
    }
}
