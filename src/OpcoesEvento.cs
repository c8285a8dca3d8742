/*
 * Builds one button per option of the current event under this object. It listens to
 * GameManager.OnUpdateEvento while enabled and also fills from the current event in Start. Each
 * rebuild removes the old children, shuffles the options, instantiates the OptionButton prefab,
 * links it to its option and sets its localized label.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class OpcoesEvento : MonoBehaviour
{
    IEnumerator Start()
    {
        if (GameManager.instance == null)
        {
            yield return null;
        }

        Event ev = GameManager.instance.GetEvent();
        if (ev != null)
        {
            AtualizaOpcoes(ev);
        }
    }

    void OnEnable()
    {
        GameManager.OnUpdateEvento += AtualizaOpcoes;
    }

    void OnDisable()
    {
        GameManager.OnUpdateEvento -= AtualizaOpcoes;
    }

    void AtualizaOpcoes(Event evento)
    { 
        for (int i = 0; i < transform.childCount; ++i)
        {
            // Destroy takes effect at the end of the frame, so childCount does not drop during the
            // loop and every index stays valid.
            Destroy(transform.GetChild(i).gameObject);
        }

        // Shuffles the list in place, each order as likely, changing the event's own option order.
        for (int i = evento.options.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            Option troca = evento.options[i];
            evento.options[i] = evento.options[j];
            evento.options[j] = troca;
        }

        foreach (Option op in evento.options)
        {
            GameObject go = Instantiate((GameObject)Resources.Load("OptionButton"));
            go.GetComponent<OptionButton>().option = op;
            if (op.parametros != null && op.parametros.Length > 0)
            {
                string s = LocalizationManager.instance.Text(op.text);
                for (int i = 0; i < op.parametros.Length; ++i)
                {
                    // Each {i} is replaced by the parameter at the same index. For example, "Lose
                    // {0}" with ["3"] gives "Lose 3".
                    s = s.Replace("{" + i + "}", op.parametros[i]);
                }
                go.GetComponentInChildren<Text>().text = s;
            }
            else
            {
                go.GetComponentInChildren<Text>().text = LocalizationManager.instance.Text(op.text);
            }
            // Passing false keeps the prefab's local layout values instead of its world position.
            go.transform.SetParent(gameObject.transform, false);
        }
    }
}
