using System.Collections.Generic;

/// <summary>
/// A gift pack row of the "gift" table: its price, what it credits and the outfits it holds.
/// </summary>
public class UiGift
{
    public string ID;
    public string Name;
    public int Diamond;
    public int Gold;
    public int Price;

    // Billing pay code of the pack.
    public string YdmmId;

    // Outfit ids.
    public List<int> Equips = new List<int>();
}
