/// <summary>
/// Request to give a role PowerNum stamina.
/// </summary>
public class AddPowerConfig
{
    public string RoleID;
    public int PowerNum;
}
