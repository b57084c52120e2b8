using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One stage tile of the stage picker: the stage it stands for and whether it is open.
/// </summary>
public class CustomManager : MonoBehaviour
{
    public UiCustom MUiCustom;

    /// <summary>
    /// A stage is open once the stages before it in its chapter are done (completeList). Chapter 1
    /// leads with the first-run stage, which the picker steps past (SetTweenPosition), so there the
    /// count starts from the second tile.
    /// </summary>
    public bool GetOpen()
    {
        List<UiCustom> stages = Global.Customs.Values.Where(c => c.Level == MUiCustom.Level).ToList();
        int position = stages.IndexOf(MUiCustom);
        if (MUiCustom.Level == 1)
        {
            position--;
        }
        if (position <= 0)
        {
            return true;
        }
        string level = MUiCustom.Level.ToString();
        return Global.CurrentRole.completeList.ContainsKey(level)
               && Global.CurrentRole.completeList[level] != null
               && Global.CurrentRole.completeList[level].Count >= position;
    }
}
