/*
 * Shows, hides and relabels one text label that holds the selected cat's display name.
 */
using UnityEngine;

public class NGCatName : MonoBehaviour 
{
    public UILabel Name;

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Refresh(string name)
    {
        Name.text = name;
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }
}
