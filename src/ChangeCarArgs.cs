/// <summary>
/// Event payload naming a car by CarID, plus an IsLeft direction flag.
/// </summary>
public  class ChangeCarArgs
{
    public int CarID;
    public bool IsLeft;
}
