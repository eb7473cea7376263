namespace ChartboostSDK {
	/// <summary>
	/// Chartboost ad click errors.
	/// </summary>
	public enum CBClickError {
		/// <summary>
		/// Underlying values follow declaration order, starting with UriInvalid as 0.
		/// </summary>
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
