/// <summary>
/// Two integer codes, 1 and 2, for the title screen's game mode and vault entries.
/// </summary>
public static class TitleLang {
	public const int GameMode = 1;
	public const int Vault = 2;
}
