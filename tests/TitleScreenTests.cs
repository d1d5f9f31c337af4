/*
 * Drives the title screen by keys and checks its fade-in, the menu selector, the instruction pages
 * and their demos, the options, the record screen and the credits. From the key presses, the menu
 * holds four entries: start, instructions, options and credits.
 */
using UnityEngine;
using Xunit;

public class TitleScreenTests : Play {

	[Fact]
	public void FadeInRevealsTheMenuAndTheSavedRecord () {
		Prefs ("HighScore=5");
		Load ("TitleScreen");
		Assert.DoesNotContain ("+Canvas", Do ("wait 0.5"));
		string shown = Do ("wait 0.6");
		Assert.Contains ("-BlackQuad", shown);
		Assert.Contains ("+Canvas", shown);
		Assert.Contains ("RecordLabel: Personal record: 5", shown);
	}

	[Fact]
	public void SelectorStaysInTheMenuAndStartLoadsTheGame () {
		Load ("TitleScreen");
		Do ("wait 1");
		// The selector stops at both ends, so up from the first entry and down from the fourth
		// play no sound.
		Assert.DoesNotContain ("sound: MenuChoose", Do ("up"));
		Assert.Contains ("+Selector1", Do ("down"));
		Do ("down", "down");
		Assert.DoesNotContain ("sound: MenuChoose", Do ("down"));
		string up = Do ("up");
		Assert.Contains ("+Selector2", up);
		Assert.Contains ("sound: MenuChoose", up);
		Do ("up", "up");
		// Return on the first entry fades the title music and loads the main scene about a second
		// later.
		Assert.Contains ("sound: MenuValidate", Do ("return"));
		Do ("wait 0.5");
		Assert.True (Find ("TitleMusic").GetComponent<AudioSource> ().volume < 1f);
		Assert.Contains ("scene: MainScene", Do ("wait 0.6"));
	}

	[Fact]
	public void InstructionsPageThroughWithWorkingDemos () {
		Load ("TitleScreen");
		Do ("wait 1", "down");
		// The first page hides the back button, and within four seconds its demo swaps the
		// survivor for a collected person.
		string first = Do ("space");
		Assert.Contains ("Page1: Page 1 of 5", first);
		Assert.False (Find ("BackButton").activeSelf);
		string pulled = Do ("wait 4");
		Assert.Contains ("-DemoSurvivor", pulled);
		Assert.Contains ("+DemoPerson1", pulled);

		string second = Do ("right");
		Assert.Contains ("+BackButton", second);
		Assert.Contains ("+Demo2", second);
		Transform well = Find ("DemoWell").transform, ship = Find ("DemoShip2").transform;
		float apart = Vector3.Distance (well.position, ship.position);
		Do ("wait 1");
		Assert.True (Vector3.Distance (well.position, ship.position) < apart - 1f);

		Do ("right", "right");
		// The fifth page swaps the forward button for a return button. Left goes back to page 4,
		// and space on the last page returns to the menu.
		string last = Do ("right");
		Assert.Contains ("+ReturnButton", last);
		Assert.Contains ("-ForwardButton", last);
		Assert.Contains ("+Page4", Do ("left"));
		Do ("right");
		Assert.Contains ("+Menu", Do ("space"));

		// Opening the instructions again resets the first demo: the survivor is back 8 units ahead
		// and the person is hidden.
		Do ("space");
		Assert.True (Find ("DemoSurvivor").activeSelf);
		Assert.Equal (new Vector3 (0f, 0f, 8f).ToString (), Find ("DemoSurvivor").transform.localPosition.ToString ());
		Assert.False (Find ("DemoPerson1").activeSelf);
	}

	[Fact]
	public void OptionsToggleMusicAndTutorialsAndLeadOn () {
		Load ("TitleScreen");
		Do ("wait 1", "down", "down");
		Assert.Contains ("+Options", Do ("space"));
		// Space on the music toggle stops the title music, moves the toggle and clears the static
		// flag. A second space plays the music again.
		string off = Do ("space");
		Assert.Contains ("sound stopped: TitleMusic", off);
		Assert.Contains ("MusicToggle moved to (540, 360)", off);
		Assert.False (OptionsBrowser.musicEnabled);
		Assert.Contains ("sound: TitleMusic", Do ("space"));
		Do ("down", "space");
		Assert.False (OptionsBrowser.tutorialsEnabled);
		Do ("down");
		Assert.Contains ("+RecordScreen", Do ("space"));
		Do ("space", "down");
		Assert.Contains ("+Menu", Do ("space"));
	}

	[Fact]
	public void RecordScreenKeepsOrClearsTheRecord () {
		Prefs ("HighScore=9");
		Load ("TitleScreen");
		// The first space on the record screen returns to the options and keeps the saved 9.
		// Opening it again and choosing the entry below sets the record to 0.
		Do ("wait 1", "down", "down", "space", "down", "down", "space");
		Assert.Contains ("+Options", Do ("space"));
		Assert.Equal (9, PlayerPrefs.GetInt ("HighScore", 0));
		Do ("space", "down");
		string cleared = Do ("space");
		Assert.Contains ("RecordLabel: Personal record: 0", cleared);
		Assert.Contains ("+Options", cleared);
		Assert.Equal (0, PlayerPrefs.GetInt ("HighScore", 9));
	}

	[Fact]
	public void CreditsOpenFromTheMenuAndSpaceReturns () {
		Load ("TitleScreen");
		Do ("wait 1", "down", "down", "down");
		string open = Do ("space");
		Assert.Contains ("+Credits", open);
		Assert.Contains ("-RecordLabel", open);
		string back = Do ("space");
		Assert.Contains ("+Menu", back);
		Assert.Contains ("-Credits", back);
	}
}
