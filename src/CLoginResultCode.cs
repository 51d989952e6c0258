/// <summary>
/// The result codes of MT_LOGIN_RESULT that ProcessLoginResult tells apart.
/// </summary>
public class CLoginResultCode
{
    public const int Success = 0;
    public const int ErrEmailAccountNotFound = 1;
    public const int ErrDuplicateLogin = 2;
    public const int ErrAccountLocked = 3;
}
