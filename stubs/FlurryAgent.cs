// Stand-in for the analytics service's plug-in: ending the session prints it.
using System;

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent ();
	public void onEndSession () => Console.WriteLine ("FlurryAgent: end session");
}
