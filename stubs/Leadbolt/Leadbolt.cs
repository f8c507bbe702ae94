// Stand-in for the ad and analytics SDK: each call prints what would have been sent; nothing is
// contacted and no ad is shown.
using System;

public static class AppTrackerAndroid
{
	// No module ever fails here, so the handlers are never called.
	public static event Action onModuleFailedEvent { add { } remove { } }

	public static void startSession(string key)
	{
		Console.WriteLine("AppTracker: would start a session with key " + key);
	}

	public static void loadModule(string module)
	{
		Console.WriteLine("AppTracker: would load module " + module);
	}

	public static void Event(string name)
	{
		Console.WriteLine("AppTracker: would send event " + name);
	}
}

public static class AdController
{
	public const string TYPE_AUDIO = "audio";
	public const string TYPE_DISPLAY = "display";
	private static string sectionId, adType;

	public static void initAdWithSectionId(string id, string type)
	{
		sectionId = id;
		adType = type;
		Console.WriteLine("AdController: would set up section " + id + " for " + type + " ads");
	}

	public static void loadAd()
	{
		Console.WriteLine("AdController: would load an ad of type " + adType + " for section " + sectionId);
	}

	public static void loadAudioAd()
	{
		loadAd();
	}
}
