/*
 * Forwards a click to the assigned option's Solve, and logs an error when no option was set.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour
{
    public Option option;

    public void Click()
    {
        if (option != null)
        {
            option.Solve();
        }
        else
        {
            Debug.LogError("Button can't access its option");
        }
    }
}
