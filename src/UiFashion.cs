/// <summary>
/// An outfit row of the "fashions" table; Own and Dress are kept by the outfit shop.
/// </summary>
public class UiFashion
{
    public string ID;
    public string Name;
    public string Price;
    public string Diamond;
    public string AtlasName;
    public string SpriteName;

    // Buffs: gold, life, slow, speed.
    public string Gold;
    public string Life;
    public string Slow;
    public string Speed;

    public string Description;

    // "0" hat, "1" tie, "2" clothes, "3" shoes, "4" umbrella.
    public string Type;

    public string Color;
    public string AssetBundleName;

    public bool Own;
    public bool Dress;
}
