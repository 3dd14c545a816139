namespace ChartboostSDK {

	/**
	 * Various reasons why opening URL might fail.
	 */
	public enum CBClickError {
		/**
		 * The URI passed to the SDK was not valid.
		 */
		UriInvalid = 0,
		
		/**
		 * The URI passed to the SDK was not a recognized scheme.
		 */
		UriUnrecognized = 1,
		
		/**
		 * Age gate validation failure
		 */
		AgeGateFailure = 2,
		
		/**
		 * No suitable apps were found that could handle the given URI
		 */
		Internal = 3
	}
}
