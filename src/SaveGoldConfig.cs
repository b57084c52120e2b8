/// <summary>
/// Request to set a role's gold or diamonds to Num.
/// </summary>
public class SaveGoldConfig
{
    public string RoleId;
    public int Num;
    public int starNum;
}
