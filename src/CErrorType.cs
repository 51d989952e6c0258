/// <summary>
/// MT_NOTIFY_ERROR codes that CCommon has no ERROR_* for; the others are CCommon's.
/// </summary>
public class CErrorType
{
    public const int ErrTableNotReady = 4;
}
