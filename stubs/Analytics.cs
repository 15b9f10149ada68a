// Stand-in for the Google Analytics V3 Unity plug-in: each hit prints one "[analytics] ..." line instead of going to Google.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	static void Hit (string what) => Console.WriteLine ("[analytics] " + what);
	public void StartSession () => Hit ("session start");
	public void StopSession () => Hit ("session stop");
	public void LogScreen (AppViewHitBuilder builder) => Hit ("screen " + builder.screenName);
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value) =>
		Hit ("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value);
	public void LogTiming (TimingHitBuilder builder) =>
		Hit ("timing " + builder.timingCategory + "/" + builder.timingName + "/" + builder.timingInterval);
}

public class AppViewHitBuilder
{
	public string screenName;
	public AppViewHitBuilder SetScreenName (string name) { screenName = name; return this; }
}

public class TimingHitBuilder
{
	public string timingCategory, timingName;
	public long timingInterval;
	public TimingHitBuilder SetTimingCategory (string category) { timingCategory = category; return this; }
	public TimingHitBuilder SetTimingName (string name) { timingName = name; return this; }
	public TimingHitBuilder SetTimingInterval (long interval) { timingInterval = interval; return this; }
}
