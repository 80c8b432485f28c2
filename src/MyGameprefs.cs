/// <summary>
/// PlayerPrefs keys. UnLckDinoN is the key UpgardePage writes for dino N - 1: "dino" + (N - 1).
/// </summary>
public static class MyGameprefs
{
	/// <summary>
	/// Menu writes and Program reads the coin count under this key.
	/// </summary>
	public const string Coinns = "Coinns";
	public const string SelectedDino = "SelectedDino";
	public const string UnLckLevels1 = "UnLckLevels1";
	/// <summary>
	/// This is also MenuScript's new-game check: an empty string under dino1 means the dino keys
	/// were never written, and MenuScript then locks dinos 1 to 14.
	/// </summary>
	public const string UnLckDino2 = "dino1";
	public const string UnLckDino3 = "dino2";
	public const string UnLckDino4 = "dino3";
	public const string UnLckDino5 = "dino4";
	public const string UnLckDino6 = "dino5";
	public const string UnLckDino7 = "dino6";
	public const string UnLckDino8 = "dino7";
	public const string UnLckDino9 = "dino8";
	public const string UnLckDino10 = "dino9";
	public const string UnLckDino11 = "dino10";
	public const string UnLckDino12 = "dino11";
	public const string UnLckDino13 = "dino12";
	public const string UnLckDino14 = "dino13";
	public const string UnLckDino15 = "dino14";
}
