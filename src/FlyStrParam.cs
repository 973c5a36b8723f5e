/// <summary>
/// One text of a fly-string item: the language id of its name, the text, and whether the value
/// goes up or down.
/// </summary>
public class FlyStrParam
{
    public int id;
    public string str;
    public EFlyStrType sType;

    public FlyStrParam(int aId, string aStr, EFlyStrType aType)
    {
        id = aId;
        str = aStr;
        sType = aType;
    }
}
