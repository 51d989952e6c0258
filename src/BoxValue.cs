/// <summary>
/// A free cell that Computer may take, with the score it gives that cell.
/// </summary>
public class BoxValue
{
    public Point point;
    public int value;
}
