// Stand-ins for the ad service and the share sheet: no ad SDK is written; each call prints one
// line saying what it was asked to show or share.
using System;

public class AdsManager {
	public static readonly AdsManager Instance = new AdsManager ();

	public void ShowUnityAdd () {
		Show ("shows a Unity full-screen ad");
	}

	public void ShowHeyzappadd () {
		Show ("shows a Heyzap full-screen ad");
	}

	public void nativeaddsmall () {
		Show ("shows the small native ad");
	}

	public void nativeaddLarge () {
		Show ("shows the large native ad");
	}

	public void NativeaSmalldestroy () {
		Show ("removes the small native ad");
	}

	public void Nativealargedestroy () {
		Show ("removes the large native ad");
	}

	static void Show (string what) {
		Console.WriteLine ("Ads: " + what);
	}
}

public static class SocialNetworks {
	public static void ShareURL (string title, string url) {
		Console.WriteLine ("Share: " + title + " " + url);
	}
}
