// Stand-in for the ad service (ads are not rebuilt): it shows nothing and only keeps what the game
// asked of it, so a run can see it.
public static class MoPubAds {
	public static string _interstitialOnGpEndId = "interstitial-on-gameplay-end";
	public static bool bannerShown;
	public static string loadedAd, shownAd;

	public static void hideBanner () {
		bannerShown = false;
	}

	public static void showBanner () {
		bannerShown = true;
	}

	public static void loadAd (string id) {
		loadedAd = id;
	}

	public static void showAd (string id) {
		shownAd = id;
	}
}
