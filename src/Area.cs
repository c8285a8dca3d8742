using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base das sete áreas do mapa: guarda o estado de exploração, colonização e nível, os custos de
/// upgrade, e abre o diálogo de opções de onde o jogador age sobre a área.
/// </summary>
public abstract class Area : MonoBehaviour
{
    /// <summary>
    /// The names are localization keys and parts of sprite names.
    /// </summary>
    public enum Name { None, Forest, Farm, Residential, Hospital, Mall, Library, Rocket }

    private const int NIVEL_INICIAL = 1;

    public Name areaName;
    public bool accessible;
    public int level = NIVEL_INICIAL;
    public bool scouting, scouted, colonizing, colonized, upgrading;
    /// <summary>
    /// Button panel of the open options dialog; the party selection closes the dialog through it.
    /// </summary>
    public GameObject panel;
    /// <summary>
    /// Six districts at this level add up to the 48 levels that open the rocket.
    /// </summary>
    public int maxLevel = 8;
    public int delayUpgrade = 5;

    public int custoFood { get { return 5 * level; } }
    public int custoScrap { get { return 10 * level; } }
    public int custoScience { get { return 5 * level; } }

    public abstract void Highlight();
    public abstract void UnHighlight();
    public abstract void Scout(int cost);
    public abstract void Explore(int cost);
    public abstract void Colonize(int cost);
    public abstract void Upgrade(int cost);
    public abstract void Unique(int cost);
    public abstract string GetUniqueName();
    public abstract bool IsUniqueAvailable();
    public abstract int GetCustoUnique();
    public abstract int GetCustoUnique(ResourcesManager.Tipo tipo);
    public abstract void Cancel();
    public abstract void Execute(string call);
    public abstract void Restart();

    public int GetCustoColonize()
    {
        return 3;
    }

    //custo do upgrade no recurso pedido
    public int GetCusto(ResourcesManager.Tipo tipo)
    {
        switch (tipo)
        {
            case ResourcesManager.Tipo.Food:
                return custoFood;
            case ResourcesManager.Tipo.Scrap:
                return custoScrap;
            case ResourcesManager.Tipo.Science:
                return custoScience;
        }
        return 0;
    }

    public bool IsUpgradeable()
    {
        ResourcesManager rm = ResourcesManager.instance;
        return colonized && !upgrading && level < maxLevel
            && rm.food >= custoFood && rm.scrap >= custoScrap && rm.science >= custoScience;
    }

    //interrompe o que estiver em andamento na área
    public void CancelArea()
    {
        scouting = false;
        colonizing = false;
        upgrading = false;
    }

    public void RestartArea()
    {
        accessible = false;
        level = NIVEL_INICIAL;
        CancelArea();
        scouted = false;
        colonized = false;
    }

    public void UpdateVisibilidade(bool visivel)
    {
        accessible = visivel;
    }

    public AreaData GetAreaData()
    {
        return new AreaData()
        {
            accessible = accessible,
            level = level,
            scouting = scouting,
            scouted = scouted,
            colonizing = colonizing,
            colonized = colonized,
            upgrading = upgrading
        };
    }

    public void SetAreaData(AreaData data)
    {
        accessible = data.accessible;
        level = data.level;
        scouting = data.scouting;
        scouted = data.scouted;
        colonizing = data.colonizing;
        colonized = data.colonized;
        upgrading = data.upgrading;
    }

    public static Area GetArea(Name name)
    {
        switch (name)
        {
            case Name.Forest:
                return ForestArea.instance;
            case Name.Farm:
                return FarmArea.instance;
            case Name.Residential:
                return ResidentialArea.instance;
            case Name.Hospital:
                return HospitalArea.instance;
            case Name.Mall:
                return MallArea.instance;
            case Name.Library:
                return LibraryArea.instance;
            case Name.Rocket:
                return RocketBayArea.instance;
        }
        return null;
    }

    /// <summary>
    /// Opens the options dialog under CanvasGeral: child 0 is the backdrop that closes it, child 1
    /// the panel with the title and the buttons that fit the area's state.
    /// </summary>
    public void OpenOptions()
    {
        if (!accessible) return;
        // A seleção de grupo só abre a partir deste estado.
        GameManager.instance.SetState(GameManager.MAP_ACTION_STATE);

        GameObject dialog = (GameObject)Instantiate(Resources.Load("AreaOptions"));
        dialog.transform.SetParent(GameObject.FindGameObjectWithTag("CanvasGeral").transform, false);
        panel = dialog.transform.GetChild(1).gameObject;
        panel.GetComponentInChildren<TituloArea>().area = this;

        foreach (AreaButton button in panel.GetComponentsInChildren<AreaButton>(true))
        {
            button.area = this;
            bool show = false;
            switch (button.name)
            {
                case "Scout":
                    show = !scouted;
                    break;
                case "Explore":
                    show = scouted;
                    break;
                case "Colonize":
                    show = scouted && !colonized;
                    break;
                case "Upgrade":
                    show = colonized;
                    break;
                case "Unique":
                    show = colonized;
                    button.GetComponentInChildren<Text>(true).text = LocalizationManager.instance.Text(GetUniqueName());
                    break;
                case "Cancel":
                    show = scouting || colonizing || upgrading;
                    break;
            }
            button.gameObject.SetActive(show);
        }
    }
}
