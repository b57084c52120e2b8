/// <summary>
/// Points a challenge is worth: gained on a win, lost (negative) on a loss.
/// </summary>
public class Scores
{
    public int WinScore;
    public int LoseScore;
}
