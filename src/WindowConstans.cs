using System.Collections.Generic;

/// <summary>
/// Message windows waiting to be shown, by id.
/// </summary>
public static class WindowConstans
{
    public static List<int> windowList = new List<int>();
}
