/// <summary>
/// The lifetime quest pages, as ScrollSnapRect does the daily ones.
/// </summary>
public class ScrollSnapRect1 : ScrollSnapRect
{
    public static new ScrollSnapRect1 instance;

    protected override void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
