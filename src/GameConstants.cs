/// <summary>
/// The menu's shared names: the remove-ads flag's PlayerPrefs key and the store's product id.
/// </summary>
public class GameConstants {
	public const string remove_Ads_Preference_Tag = "RemoveAds";
	public const string string_Tag_For_InApp_Remove_Ads_Preference = "remove_ads";
	public static bool isFirstTimeRun = true;
}
