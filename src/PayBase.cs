/*
 * Plain data record for one purchasable item with its price and rewards.
 */
using UnityEngine;

public class PayBase
{
    public string Id;
    public string Name;
    public int Gold;
    public int Diamond;
    public int Price;
    public string Descriptions;
    public string ExtraData;
}
