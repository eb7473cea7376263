using ChartboostSDK;

// Location - Represents locations in your game used to categorize Chartboost impressions.
public enum Location
{
	MainMenu,
	Garage,
	Preview,
	Pause,
	MissionEnd,
	Quit,
	MoreGames
}

/// <summary>
/// GooglePlay is 0 and so is the default value of this enum.
/// </summary>
public enum Market
{
	GooglePlay,                         // Google Play
	Amazon,                             // Amazon
}
