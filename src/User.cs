using System.Collections.Generic;

/// <summary>
/// A player account as the game server keeps it: the account name and its roles by slot.
/// </summary>
public class User
{
    public string name;

    // Slot ("1") to role id.
    public Dictionary<string, string> RoleList = new Dictionary<string, string>();
}
