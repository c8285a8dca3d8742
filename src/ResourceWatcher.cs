/*
 * Watches one resource type and spawns plus or minus sign prefabs beside itself when the amount
 * changes. valor holds the last amount seen. Spawna runs on GameManager.AtualizaResources,
 * compares the new amount with valor, spawns signs when show is true, and then stores the new
 * amount.
 */
using System;
using System.Collections;
using UnityEngine;

public class ResourceWatcher : MonoBehaviour
{
    private ResourcesManager rm;
    public ResourcesManager.Tipo tipo;
    private int valor;
    public float seconds;

    UnityEngine.Object plus;
    UnityEngine.Object minus;

    // Use this for initialization
    void Start()
    {
        rm = ResourcesManager.instance;
        valor = rm.GetResource(tipo);

        // With false, Spawna only records the starting amount and shows no sign.
        Spawna(false);
    }

    void Awake()
    {
        // Subscribed in Awake so changes raised before Start still arrive; the signs are loaded
        // here and rm is fetched lazily for that reason.
        plus = Resources.Load("PlusSign");
        minus = Resources.Load("MinusSign");
        GameManager.AtualizaResources += Spawna;
    }

    void OnDestroy()
    {
        GameManager.AtualizaResources -= Spawna;
    }

    void Spawna(bool show)
    {
        if (rm == null)
        {
            rm = ResourcesManager.instance;
        }

        int novo = rm.GetResource(tipo);
        if (show)
        {
            // For example, a change from 12 to 5 gives a diff of −7, which becomes 7 with the
            // minus sign.
            int diff = novo - valor;
            UnityEngine.Object sign = plus;
            if (diff < 0)
            {
                diff = Mathf.Abs(diff);
                sign = minus;
            }

            if (diff != 0)
            {
                // People gets one sign after the delay given in seconds. Other types get one to
                // four signs, staggered by seconds.
                if (tipo == ResourcesManager.Tipo.People)
                {
                    StartCoroutine(WaitAndSign(sign, seconds));
                }
                else
                {
                    // The count depends on size: up to 5 gives 1, up to 10 gives 2, up to 20 gives
                    // 3, and more gives 4. A diff of 15 spawns signs at 0, seconds and 2×seconds.
                    int times = 4;
                    if (diff <= 5) times = 1;
                    else if (diff <= 10) times = 2;
                    else if (diff <= 20) times = 3;
                    for (int i = 0; i < times; ++i)
                    {
                        StartCoroutine(WaitAndSign(sign, i * seconds));
                    }
                }
            }
        }
        valor = novo;
    }

    IEnumerator WaitAndSign(UnityEngine.Object sign, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        GameObject go = (GameObject)Instantiate(sign);
        go.transform.SetParent(transform.parent, false);
        // The sign appears at this object's local position under the same parent.
        go.transform.localPosition = transform.localPosition;
    }

}
