// One test a job, through the example's scenes and input, then the branches the
// jobs rest on. The engine's state is static, so the tests run one at a time from cleared prefs.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh instance, so the constructor clears the in-memory prefs and sends all
/// console output, the stubs' prints included, into this test's log.
/// </summary>
public class JobTests {
	readonly StringWriter log = new StringWriter ();

	public JobTests () {
		// The prefs file is read once per process, so clearing the dictionary hides any file left
		// by an earlier test until a Save rewrites it.
		PlayerPrefs.DeleteAll ();
		Console.SetOut (log);
	}

	/// <summary>
	/// Game.Run reloads the scene each time, but the returned text is the whole log, earlier runs
	/// in the same test included.
	/// </summary>
	string Run (string args, string input = "") {
		Game.Run (args.Split (' '), new StringReader (input));
		return log.ToString ();
	}

	int Count (string text) => Regex.Matches (log.ToString (), Regex.Escape (text)).Count;

	// The water truck turned to face the blaze, as the player does with the stick.
	const string Aim = "arrive Fire Stop\npress JoyStick\nmove 5 0\nwait 60\nrelease\n";

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void AdsShowAtStartUnlessRemoved (bool removed) {
		// A flag of 1 should skip both ad calls and leave the Remove Ads button hidden; the two ad
		// lines must come next to each other.
		PlayerPrefs.SetInt (GameConstants.remove_Ads_Preference_Tag, removed ? 1 : 0);
		var output = Run ("menu", "show Remove Ads");
		Assert.Equal (!removed, output.Contains ("AdNetwork: load ads\nAdNetwork: show LeadBolt interstitial"));
		Assert.Contains ("Remove Ads: " + (removed ? "inactive" : "active"), output);
	}

	[Theory]
	[InlineData ("Play", "Application.LoadLevel: Truck Selection")]
	[InlineData ("More Apps", "Application.OpenURL: https://example.com/more-apps")]
	[InlineData ("Feedback", "AdNetwork: send feedback mail")]
	public void MenuButtonsActOnlyWhenPressed (string button, string asked) {
		// The press lands at the origin, where no sphere lies: the nearest, More Apps at y 10, has
		// radius 4.
		Assert.DoesNotContain (asked, Run ("menu", "press Main Menu\nrelease"));
		Assert.Contains (asked, Run ("menu", "press " + button));
	}

	[Fact]
	public void RemoveAdsAsksTheStoreAndOnlyAPaidPurchaseRemovesThem () {
		Assert.Contains ("StoreScript: purchase remove_ads asked; unpaid", Run ("menu", "press Remove Ads\nrelease\nwait 3"));
		Assert.Equal (0, PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag));
		Assert.NotNull (GameObject.Find ("Remove Ads"));

		// The stub store never answers a purchase, so the test calls its success callback itself.
		GameObject.Find ("Main Menu").GetComponent<StoreScript> ().onPurchaseSucceeded ("remove_ads");
		Assert.Contains ("AdNetwork: stop AdMob", log.ToString ());
		Assert.Null (GameObject.Find ("Remove Ads"));
		Assert.Contains ("RemoveAds=1", File.ReadAllText ("PlayerPrefs.txt"));
		// The rebuilt menu starts with Remove Ads hidden; Game.Find still gives its position to
		// press, but raycasts skip it, so no second purchase is asked.
		Run ("menu", "press Remove Ads");
		Assert.Equal (1, Count ("asked; unpaid"));
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void EscapeOpensTheExitDialog (bool removed) {
		PlayerPrefs.SetInt (GameConstants.remove_Ads_Preference_Tag, removed ? 1 : 0);
		// The final show never runs: pressing Yes quits, which stops the loop, so the output ends
		// with the quit lines.
		var output = Run ("menu", "key Escape\nshow Exit Dialog\npress No\nrelease\nshow Exit Dialog\nkey Escape\npress Yes\nshow Exit Dialog");
		// Two Escape presses are expected to show an AdMob interstitial each only while ads are
		// kept.
		Assert.Equal (removed ? 0 : 2, Count ("AdNetwork: show AdMob interstitial"));
		Assert.Contains ("Exit Dialog: active", output);
		Assert.Contains ("Exit Dialog: inactive", output);
		Assert.EndsWith ("FlurryAgent: end session\nApplication.Quit\n", output);
	}

	[Theory]
	[InlineData (1, "Refuel Vehicle", "Blaze")]
	[InlineData (2, "Follow The Arrow \n And Go to Destination", "RepairShop")]
	[InlineData (3, "Repair Vehicle", "GasStation")]
	[InlineData (4, "Go and Extinguish Fire", "LadderStop")]
	public void TheSavedLevelPicksItsFirstGoal (int level, string banner, string otherGoal) {
		// Run passes no level number, so the level comes from this saved value.
		PlayerPrefs.SetInt ("Level", level);
		var output = Run ("level", "show Objective Text\nshow Ladder\nshow " + otherGoal);
		Assert.Contains ("text \"" + banner + "\"", output);
		Assert.Contains ("Ladder: inactive", output);
		Assert.Contains (otherGoal + ": inactive", output);
		Assert.Single (Player.objects, g => g.name.StartsWith ("Level ") && g.activeSelf);
	}

	[Fact]
	public void EachGoalRevealsTheNextAndSwitchesTheScene () {
		var output = Run ("level 4", "arrive Fire Stop\nshow Blaze\nshow Objective Text\nshow Water Truck\nshow Fire Controls\nshow Truck\nshow Traffic\n"
			+ "arrive Blaze\nshow Objective Text\nshow Truck\nshow Water Truck\nshow Traffic\nshow Ladder\n"
			+ "arrive LadderStop\nshow Objective Text\nshow Ladder Controls\nshow Ladder Truck\nshow Traffic");
		var expected = new[] {
			"Blaze: active", "text \"Extinguish Fire Now\"", "Water Truck: active", "Fire Controls: active", "Truck: inactive", "Traffic: inactive",
			"text \"GO and Place The Ladder\"", "Truck: active", "Water Truck: inactive", "Traffic: active", "Ladder: active",
			"text \"Place the Ladder TO the Building\"", "Ladder Controls: active", "Ladder Truck: active", "Traffic: inactive" };
		var shown = output.Split ('\n').Where (l => l.Contains (" at (")).ToArray ();
		Assert.Equal (expected.Length, shown.Length);
		for (int i = 0; i < shown.Length; i++)
			Assert.StartsWith (expected [i], shown [i].Replace ("Objective Text: active at (0.0, 0.0, 0.0) facing (0.0, 0.0, 1.0) ", ""));
		Assert.True (GameObject.Find ("Ladder Truck").GetComponent<Rigidbody> ().isKinematic);
	}

	[Fact]
	public void TheLastGoalSavesProgressAndLoadsGameOverOnce () {
		// Level 2 has two goals; the level load stops the loop, so the last wait may run fewer
		// frames.
		Assert.Contains ("Application.LoadLevel: Game Over", Run ("level 2", "arrive StartingPosition\nwait 5\narrive RepairShop\nwait 5"));
		// The saved 2 becomes 3, in memory and in the file.
		Assert.Equal (3, PlayerPrefs.GetInt ("Level"));
		Assert.Contains ("Level=3", File.ReadAllText ("PlayerPrefs.txt"));
		// Player.Frame runs even after running is cleared, so this extra frame checks that Game
		// Over is asked for only once.
		Player.Frame ();
		Assert.Equal (1, Count ("Game Over"));
	}

	[Fact]
	public void TheStickTurnsTheWaterTruckAndPitchesTheNozzle () {
		var output = Run ("level 4", "arrive Fire Stop\npress FireButton\nmove 4 0\nwait 10\nshow Water Truck\nrelease\n"
			+ "press JoyStick\nmove 5 0\nwait 60\nshow Water Truck\nmove -5 10\nshow nozle\nrelease\nshow nozle");
		// The text after " facing " is the forward vector; after the second move the drag offset
		// is (0, 10), over reach 5 (0, 2), scaled back to (0, 1).
		var shown = output.Split ('\n').Where (l => l.Contains (" at (")).Select (l => l.Split (" facing ") [1]).ToArray ();
		// A drag begun on another button leaves the heading alone; the stick's reach is clamped to 1.
		Assert.Equal (new[] { "(0.0, 0.0, 1.0)", "(0.5, 0.0, 0.9)", "(0.4, -0.6, 0.7)", "(0.5, 0.0, 0.9)" }, shown);
	}

	[Theory]
	[InlineData ("level 4")]
	[InlineData ("level 4 android")]
	public void TheFireButtonTurnsTheWaterOnAndOff (string args) {
		var output = Run (args, "arrive Fire Stop\npress FireButton\nshow Water\nrelease\nshow Water\npress FireButton\nmove 20 0\nrelease\nshow Water");
		var shown = output.Split ('\n').Where (l => l.StartsWith ("Water:")).Select (l => l.Split (' ') [1] + " " + l.Split (' ').Last ()).ToArray ();
		// A release off the button stops the water too.
		Assert.Equal (new[] { "active playing", "inactive stopped", "inactive stopped" }, shown);
	}

	[Fact]
	public void WaterOnTheBlazePutsItOutAndCountsItOnce () {
		// Aim first turns the truck to the blaze; the pattern then checks the order of the shown
		// states and sizeGrow values.
		var output = Run ("level 4", Aim + "show Hud Camera\npress FireButton\nwait 100\nshow Flames\nshow Smoke\nwait 110\nshow Flames\nshow Smoke\nshow Hud Camera");
		Assert.Matches (@"(?s)Hud Camera: inactive.*Flames: active.*sizeGrow -0\.500.*Smoke: active.*sizeGrow -0\.505"
			+ @".*Flames: inactive.*sizeGrow -1\.005.*Smoke: inactive.*sizeGrow -1\.005.*Hud Camera: active", output);
		Assert.Null (GameObject.Find ("Blaze"));
		Assert.Equal (1, Count ("in water end"));
		Assert.Equal (1, Count ("count 2"));
	}

	[Fact]
	public void WaterShrinksTheFireParticlesOnlyWhileActive () {
		var output = Run ("level 4", "arrive Fire Stop\npress FireButton\nwait 10\nshow explosion\nrelease\nshow explosion\nwait 5\nshow explosion");
		// The last word of each explosion line is its sizeGrow; the third value equals the second,
		// so nothing shrinks after the release.
		var shown = output.Split ('\n').Where (l => l.StartsWith ("explosion:")).Select (l => l.Split (' ').Last ()).ToArray ();
		Assert.Equal (new[] { "-0.100", "-0.110", "-0.110" }, shown);
	}

	[Fact]
	public void TrafficFollowsItsPaths () {
		// LION's open path ends at its third node, z 20, and after 200 frames it is expected at z
		// 19 still facing +z; both cars log their start.
		Assert.Contains ("LION: active at (60.0, 0.0, 19.0) facing (0.0, 0.0, 1.0) animation run", Run ("level 2", "wait 200\nshow LION"));
		Assert.Equal (2, Count ("TrainWayPointFollow starts"));

		var car = GameObject.Find ("Car").GetComponent<Way_Points> ();
		var targets = Enumerable.Range (0, 100).Select (_ => { Player.Frame (); return car.currentNodeIndex; }).Distinct ().OrderBy (i => i);
		Assert.Equal (new[] { 0, 1, 2, 3 }, targets);

		var openPath = GameObject.Find ("Open Path").GetComponent<PathWay> ();
		// After setNewPath the car stays put until a start node is set; Open Path 2 is node 1, so
		// the car then heads for node 2, the last.
		car.setNewPath (openPath);
		var stopped = car.transform.position;
		Player.Frame ();
		Assert.Equal (stopped, car.transform.position);
		car.setCustomStartNode (GameObject.Find ("Open Path 2"));
		for (int i = 0; i < 100; i++)
			Player.Frame ();
		Assert.Equal (2, car.currentNodeIndex);
		Assert.True ((car.transform.position - openPath.nodes [2].position).magnitude < 2);
		Assert.Equal (0, Count ("Exception"));
	}

	const string Ladder = "arrive Fire Stop\narrive Blaze\narrive LadderStop\n";

	[Fact]
	public void OnPhonesATouchOnTheLifterBeginsAndEndsTheHold () {
		// On WindowsPlayer touchCount stays 0, so the lifter sees no touch; on android, press
		// makes one Began touch and release one Ended.
		Run ("level 4", Ladder + "press Lifter\nwait 3\nrelease");
		Assert.Equal (0, Count ("touch begin"));
		Run ("level 4 android", Ladder + "press Lifter\nwait 3\nrelease");
		Assert.Equal (1, Count ("touch begin, finger id0"));
		Assert.Equal (1, Count ("touch ended"));
	}

	[Fact]
	public void TheProgressBarShowsThenNotifiesAndHides () {
		// SendMessage reaches the Ladder Truck only once LadderStop has made it active.
		var output = Run ("level 4", Ladder + "send Ladder Truck showProgressBar\nshow Progress Bar\nsend Ladder Truck progressBarCompleteTrigger\nshow Progress Bar");
		Assert.Contains ("Progress Bar: active", output);
		Assert.Contains ("Progress Bar: inactive", output);

		var truck = GameObject.Find ("Ladder Truck");
		GameObject finished = null;
		truck.GetComponent<AnimationEventsScript> ().progressBarFinished_Event += sender => finished = sender;
		truck.SendMessage ("progressBarCompleteTrigger");
		Assert.Same (truck, finished);
	}
}
