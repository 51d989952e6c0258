/// <summary>
/// A board cell: x is the column, y the row.
/// </summary>
public struct Point
{
    public int x;
    public int y;
}
