/// <summary>
/// A prize row of the "lottery" table: the gold it gives and its probability.
/// </summary>
public class UiLottery
{
    public string ID;
    public string Number;
    public string Probability;
}
