// Stand-in for the analytics service: each event is a line of the host's log.
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent(string name) { Host.Write("Event " + name); }
	}
}
