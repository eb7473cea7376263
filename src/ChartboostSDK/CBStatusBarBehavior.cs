/*
 * Defines a three-value Chartboost setting for status bar handling.
 */
namespace ChartboostSDK {
	
	public enum CBStatusBarBehavior {
		Ignore,
		RespectButtons,
		Respect
	}
	
}
