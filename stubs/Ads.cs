// Stand-ins for the AppLovin and Chartboost ad SDKs (no ad network here): a preloaded or cached
// interstitial is ready until shown, and showing one prints a line.
using System;
using System.Collections.Generic;

public static class AppLovin {
	static bool preloaded;
	public static void InitializeSdk() { }
	public static void PreloadInterstitial() => preloaded = true;
	public static bool HasPreloadedInterstitial() => preloaded;

	public static void ShowInterstitial() {
		preloaded = false;
		Console.WriteLine("[ad] AppLovin interstitial shown");
	}
}

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost {
		static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
		public static void cacheInterstitial(CBLocation _location) => cached.Add(_location);
		public static bool hasInterstitial(CBLocation _location) => cached.Contains(_location);

		public static void showInterstitial(CBLocation _location) {
			cached.Remove(_location);
			Console.WriteLine("[ad] Chartboost interstitial shown");
		}
	}
}
