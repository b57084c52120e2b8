/// <summary>
/// A shop entry as the server lists it; the scripts only pass lists of them along.
/// </summary>
public class Entitys
{
}
