/*
 * Two cost displays for an AreaButton upgrade, both run once in Start. IconUpgrade colours its
 * image green if the cost can be paid and red otherwise, and TextUpgrade shows the cost. Both use
 * the same rule: People compares idle people with the button's cost, and other types use the
 * area's unique cost when unique is set, or the regular cost otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconUpgrade : MonoBehaviour
{
    public GameObject button;
    public ResourcesManager.Tipo tipo;
    public bool unique;
    private Image image;

    void Start()
    {
        image = GetComponent<Image>();
        bool upgradeable = false;
        if (tipo.Equals(ResourcesManager.Tipo.People))
        {
            // For example, 3 idle people against a cost of 5 gives red.
            upgradeable = ResourcesManager.instance.GetTotalIdle() >= button.GetComponent<AreaButton>().cost;
        }
        else
        {
            if (unique)
            {
                int custo = button.GetComponent<AreaButton>().area.GetCustoUnique(tipo);
                if (custo == 0)
                {
                    // A unique cost of zero hides the icon. The rest of Start still runs and sets
                    // the colour.
                    gameObject.SetActive(false);
                }
                upgradeable = ResourcesManager.instance.GetResource(tipo) >= custo;
            }
            else
            {
                upgradeable = ResourcesManager.instance.GetResource(tipo) >= button.GetComponent<AreaButton>().area.GetCusto(tipo);
            }
        }
        image.color = upgradeable ? Color.green : Color.red;
    }
}

public class TextUpgrade : MonoBehaviour
{
    public GameObject button;
    public ResourcesManager.Tipo tipo;
    public bool unique;
    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
        if (tipo.Equals(ResourcesManager.Tipo.People))
        {
            text.text = button.GetComponent<AreaButton>().cost.ToString();
        }
        else
        {
            if (unique)
            {
                int custo = button.GetComponent<AreaButton>().area.GetCustoUnique(tipo);
                if (custo == 0)
                {
                    // A unique cost of zero hides the text as well, though the zero is still
                    // written.
                    gameObject.SetActive(false);
                }
                text.text = custo.ToString();
            }
            else
            {
                text.text = button.GetComponent<AreaButton>().area.GetCusto(tipo).ToString();
            }
        }
    }
}
