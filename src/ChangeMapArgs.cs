/// <summary>
/// Event payload that carries only the MapID of the chosen map.
/// </summary>
public class ChangeMapArgs 
{
    public int MapID;
}
