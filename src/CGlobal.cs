/// <summary>
/// Static process-wide session values: device identity, login name and password, login and
/// tournament mode flags, client stage and a shared CGameLogic reference. No instance is needed.
/// </summary>
public class CGlobal {
	public CGlobal() {
	}

	public static string DeviceId = "0";
	public static string DeviceName = "iPhone";
	public static string UserName = string.Empty;
	public static string Password = string.Empty;
	public static bool IsFbLogin = false;
	public static string VersionServer = "1.0";
	public static bool IsTournament = false;
	public static int ClientStage;
	public static bool IsFirstLogin;

	public static CGameLogic GameLogic;
}
