/*
 * Holds a companion's stats and turns species values into concrete subclasses. New characters take
 * sequential ids from a shared static counter, while ones rebuilt from CharacterData keep their
 * saved id. GetCharacterData copies the same eight values back out, so the two form a round trip.
 */
using UnityEngine;
/// <summary>
/// Guarda todas as informações do pupilo.
/// Cada pupilo tem:
/// ID;
/// Espécie;
/// Felicidade;
/// Força;
/// Velocidade;
/// Astúcia;
/// Lealdade.
/// </summary>
[System.Serializable]
public class Character
{
    /// <summary>
    /// Shared counter; each parameterless construction, including those chained from subclass
    /// constructors, takes its current value and advances it.
    /// </summary>
    public static int maxId = 0;
    public int id;
    public int happiness; // de 0 a 100
    public bool busy;
    /// <summary>
    /// Defaults to 80; the subclass constructors that take a loyalty overwrite it.
    /// </summary>
    public int loyalty = 80;

    public Character()
    {
        id = maxId++;
    }
    public Character(CharacterData data)
    {
        this.id = data.id;
        this.species = data.species;
        this.strength = data.strength;
        this.speed = data.speed;
        this.cunning = data.cunning;
        this.loyalty = data.loyalty;
        this.happiness = data.happiness;
        this.busy = data.busy;
    }

    #region VARIAVEIS
    public Species species { get; protected set; }
    public int strength { get; protected set; }
    public int speed { get; protected set; }
    public int cunning { get; protected set; }
    #endregion

    public static Character GetRandomCharacter(int _loyalty)
    {
        // Values 0 to 5 map to Gorilla through LionTamarin, since the maximum is excluded.
        Species s = (Species)Random.Range(0, 6);
        return GetNewCharacter(s, _loyalty);
    }
    public static Character GetRandomApe(int _loyalty)
    {
        // 0 to 2: Gorilla, Chimpanzee or Orangutan.
        Species s = (Species)Random.Range(0, 3);
        return GetNewCharacter(s, _loyalty);
    }
    public static Character GetRandomMonkey(int _loyalty)
    {
        // Yields 4 or 5, so only BlackHowler or LionTamarin.
        Species s = (Species)(Random.Range(4, 6));
        return GetNewCharacter(s, _loyalty);
    }
    public static Character GetNewCharacter(Species _species, int _loyalty)
    {
        switch (_species)
        {
            case Species.Gorilla:
                return new Gorilla(_loyalty);
            case Species.Chimpanzee:
                return new Chimpanzee(_loyalty);
            case Species.Orangutan:
                return new Orangutan(_loyalty);
            case Species.Bonobo:
                return new Bonobo(_loyalty);
            case Species.BlackHowler:
                return new BlackHowler(_loyalty);
            case Species.LionTamarin:
                return new LionTamarin(_loyalty);
            // Mandrill and Any both land here.
            default:
                return new Mandrill(_loyalty);
        }
    }

    /// <summary>
    /// Order matters: the random pickers cast integers straight into these values.
    /// </summary>
    public enum Species
    {
        Gorilla,
        Chimpanzee,
        Orangutan,
        Bonobo,
        BlackHowler,
        LionTamarin,
        Mandrill,
        Any
    }
    public CharacterData GetCharacterData()
    {
        return new CharacterData()
        {
            id = this.id,
            species = this.species,
            strength = this.strength,
            speed = this.speed,
            cunning = this.cunning,
            loyalty = this.loyalty,
            happiness = this.happiness,
            busy = this.busy
        };
    }
}
