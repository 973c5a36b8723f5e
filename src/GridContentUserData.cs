/// <summary>
/// The data behind one item of a UIGridContent list; the list frames derive their item data from
/// it and keep the item's selected state here.
/// </summary>
public class GridContentUserData
{
    public bool selected;

    public GridContentUserData()
    {
        selected = false;
    }
}
