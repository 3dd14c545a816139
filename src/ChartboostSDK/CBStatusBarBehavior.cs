namespace ChartboostSDK {

	/**
	 * How to treat status bar while fullscreen ads are displayed
	 */
	public enum CBStatusBarBehavior {
		/**
		 * Do not hide status bar
		 */
		Ignore,

		/**
		 * Hide status bar, but respect back and home buttons (e.g. drag down the curtain and the bar will be shown).
		 */
		RespectButtons,

		/**
		 * Hide status bar and disable hardware buttons so the user can actually tap the close button on the ad
		 *
		 * Not all versions of Android are affected! For example devices running JellyBean (4.1+) or KitKat (4.4+) are not affected
		 */
		Respect
	}
}
