/// <summary>
/// One quest of MT_QUEST_LIST: its progress is Count of Total, Done is 1 once reached.
/// </summary>
public class Quest
{
    public string Name;
    public string Desc;
    public double Bonus;
    public int Total;
    public int Count;
    public int Done;
}
