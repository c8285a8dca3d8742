/*
 * Holds one choice of an event and applies it when Solve is called. Solve runs the option's result
 * script and refreshes rocket bay accessibility. It then scales each stored change through
 * CalculaValor, limits food and scrap by the current event's party strength and science by its
 * cunning, and keeps every resource at zero or above. Unless the option is an ad option, it
 * finally solves the current event through GameManager.CloseEvent(true).
 */
using UnityEngine;

[System.Serializable]
public class Option {
    public string text;
    /// <summary>
    /// Multiplier applied to every stored change in CalculaValor.
    /// </summary>
    const short CONSTANTE = 4;
    private short science;
    private short bananens;
    private short scrap;
    private short food;
    private short loyalty;
    private short happiness;
    public string result;
    public string[] parametros;
    public bool ad;

    /// <summary>
    /// Selects the area whose level scales the changes and which runs result. None sends result to
    /// Event.Execute.
    /// </summary>
    public Area.Name areaName;

    public Option(string text, short science = 0, short bananens = 0, short scrap = 0, short food = 0, short loyalty = 0, short happiness = 0, string result = null)
    {
        this.text = text;
        this.science = science;
        this.bananens = bananens;
        this.scrap = scrap;
        this.food = food;
        this.loyalty = loyalty;
        this.happiness = happiness;
        this.result = result;
        this.areaName = Area.Name.None;
    }

    public Option(string text, short science, short bananens, short scrap, short food, short loyalty, short happiness, string result, Area.Name areaName)
    {
        this.text = text;
        this.science = science;
        this.bananens = bananens;
        this.scrap = scrap;
        this.food = food;
        this.loyalty = loyalty;
        this.happiness = happiness;
        this.result = result;
        this.areaName = areaName;
    }

    public void Solve()
    {
        ResourcesManager resources = ResourcesManager.instance;
        
        if (result != null)
        {
            ExecuteResult();
        }
        RocketBayArea.instance.AtualizaAccessible(true);

        // The food and scrap changes are both capped by party strength.
        int comida = CalculaValor(food)
               , sucata = CalculaValor(scrap)
               , sumForca = comida + sucata;
        // Example at area level 0: food 2 and scrap 1 give 8 and 4, summing to 12. With
        // partyStrength 3 the cap is 6, so food becomes 8×6/12 = 4 and scrap 4×6/12 = 2, keeping
        // their ratio.
        int partyStrength = GameManager.instance.GetEvent().partyStrength * 2;
        if (sumForca > partyStrength)//nao tem forca suficiente
        {
            comida = Mathf.CeilToInt(comida * partyStrength / sumForca);
            sucata = Mathf.CeilToInt(sucata * partyStrength / sumForca);
            Debug.Log("Party str not enough, only " + comida
                + " food and " + sucata + " was brought. Total str = " + partyStrength);
        }

        // With positive cunning, the science change is capped at the cunning value; a loss passes
        // through unchanged.
        if (GameManager.instance.GetEvent().partyCunning > 0)
            resources.science = Mathf.Max(0, resources.science + Mathf.Min(CalculaValor(science), GameManager.instance.GetEvent().partyCunning));
        else
            resources.science = Mathf.Max(0, resources.science + CalculaValor(science));
        resources.bananens = Mathf.Max(0, resources.bananens + CalculaValor(bananens));
        resources.food = Mathf.Max(0, resources.food + comida);
        resources.scrap = Mathf.Max(0, resources.scrap + sucata);
        if(loyalty != 0)
            resources.ChangeLoyalty(CalculaValor(loyalty));
        if (happiness != 0)
            resources.ChangeHappiness(CalculaValor(happiness));

        // Options marked ad do not close the event here.
        if (!ad)
            GameManager.instance.CloseEvent(true);
    }

    /// <summary>
    /// Positive values give 4 per point plus 2 per area level. Negative values get the same level
    /// bonus but are kept at -1 or lower. Examples: 2 at level 3 gives 8+6 = 14, and -1 at level 3
    /// gives -4+6 = 2, which becomes -1. Zero gives 0.
    /// </summary>
    int CalculaValor(int param)
    {
        Area area = Area.GetArea(areaName);
        int level = (area != null) ? area.level : 0;
        if (param>0)
        {
            return CONSTANTE * param + level * CONSTANTE / 2;
        }

        if (param<0)
        {
            return Mathf.Min(CONSTANTE * param + level * CONSTANTE / 2, -1);
        }

        return 0;
    }

    public void ExecuteResult()
    {
        switch (areaName)
        {
            case Area.Name.None:
                Event.Execute(result);
                return;
        }
        // A named area runs the result through its own Execute.
        Area.GetArea(areaName).Execute(result);
    }
}
