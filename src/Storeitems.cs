/*
 * Stores item values in PlayerPrefs through ES2 under keys of the form "storeitems.txt?tag=" plus
 * the item name. Start writes this object's own key from the inspector quantity only if the key is
 * absent, so saved values are not overwritten. Load also stores the result in quantity; the other
 * accessors leave the fields unchanged.
 */
using UnityEngine;

public class Storeitems : MonoBehaviour
{
    private ES2Settings settings;
    /// <summary>
    /// This field hides the inherited object name, so Start builds its key from the inspector
    /// value, not the GameObject's name.
    /// </summary>
    public string name;
    public int quantity;

    private void Start()
    {
        // settings is created here, so the other methods rely on Start having run.
        settings = new ES2Settings();
        settings.saveLocation = ES2Settings.SaveLocation.PlayerPrefs;
        var tag = "storeitems.txt?tag=" + name;
        if (!ES2.Exists(tag, settings))
        {
            ES2.Save(quantity, tag, settings);
        }
    }

    public int Load(string item)
    {
        quantity = ES2.Load<int>("storeitems.txt" + "?tag=" + item, settings);
        return quantity;
    }

    public void Save(string item, int itemquantity)
    {
        ES2.Save(itemquantity, "storeitems.txt?tag=" + item, settings);
    }

    public bool LoadBool(string item)
    {
        return ES2.Load<bool>("storeitems.txt" + "?tag=" + item, settings);
    }

    public void SaveBool(string item, bool state)
    {
        ES2.Save(state, "storeitems.txt?tag=" + item, settings);
    }

    public void SaveString(string item, string st)
    {
        ES2.Save(st, "storeitems.txt?tag=" + item, settings);
    }

    public string LoadString(string item)
    {
        return ES2.Load<string>("storeitems.txt" + "?tag=" + item, settings);
    }

    public void Export()
    {
        // Writes a 10 × 8 grid with the same text in every cell to a CSV file.
        var s = new ES2Spreadsheet();
        for (var i = 0; i < 10; i++)
        {
            for (var j = 0; j < 8; j++)
            {
                s.SetCell(i, j, "someData");
            }
        }

        s.Save("mySheet.csv");
    }
}
