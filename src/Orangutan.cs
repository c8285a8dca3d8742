/*
 * Creates an orangutan character with random happiness and stats, optionally setting loyalty
 * afterwards.
 */
using System;

[Serializable]
public class Orangutan : Character {

    public Orangutan() {
        species = Character.Species.Orangutan;
        happiness = UnityEngine.Random.Range(40, 80);

        // Integer Range excludes its maximum, so strength is 5–6, speed 3–4 and cunning 7–9.
        strength = UnityEngine.Random.Range(5, 7);
        speed    = UnityEngine.Random.Range(3, 5);
        cunning  = UnityEngine.Random.Range(7, 10);
    }

    public Orangutan(int _loyalty) : this() {
        loyalty = _loyalty;
    }

}
