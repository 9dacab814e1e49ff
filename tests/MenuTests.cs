/*
 * Drives the menu scene through Host with taps on named buttons, clicks, swipes, escape and waits,
 * and checks button positions and material names, the music source's mute, what GUI.drawn shows,
 * the engine log and the settings file. Timing rests on Host's 0.02 s frames, so a wait of s
 * seconds runs s / 0.02 frames. Menu lets the rows finish sliding in before a test taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	// The menu once its rows have slid in.
	static string Menu(params string[] saved) {
		string prefs = Scene.Open("menu", saved);
		Host.Do("wait 4");
		return prefs;
	}

	static Vector3 At(string name) => Host.Find(name).transform.position;

	static string Look(string name) => Host.Find(name).renderer.material.name;

	/// <summary>
	/// The AudioSource that Host gives the script's own object, named menu.
	/// </summary>
	static AudioSource Music => Host.Find("menu").audio;

	static bool Levelled => Engine.log.Any(l => l.StartsWith("level requested"));

	[Fact]
	public void Opens_with_the_rows_sliding_in_one_after_another() {
		Scene.Open("menu");
		Assert.Equal(new Vector3(-28, 7, 0.08082798f), At("aboutButton"));
		Assert.Contains("sound played: slidSound", Engine.log);
		Assert.Equal("musicOn", Look("musicButton"));
		Assert.Equal("soundOn", Look("soundButton"));
		Assert.False(Music.mute);
		// Rows start one after another: three frames on, aboutButton has left -28 and helpButton
		// has not, and five frames later helpButton has moved but introButton has not.
		Host.Do("wait 0.06");
		Assert.True(At("aboutButton").x < -28);
		Assert.Equal(-28, At("helpButton").x);
		Host.Do("wait 0.1");
		Assert.True(At("helpButton").x < -28);
		Assert.Equal(-28, At("introButton").x);
		Host.Do("wait 4");
		Assert.Equal(-36, At("introButton").x, 3);
		Assert.Equal(27.657f, At("soundButton").x, 3);

		// Saved 1 for both settings shows the off looks, mutes the music and plays no slide sound,
		// so nothing is logged.
		Scene.Open("menu", "musicStatus=1", "soundStatus=1");
		Assert.Equal("musicOff", Look("musicButton"));
		Assert.Equal("soundOff", Look("soundButton"));
		Assert.True(Music.mute);
		Assert.Empty(Engine.log);
	}

	[Fact]
	public void Sound_and_music_taps_flip_their_setting() {
		string prefs = Menu();
		Scene.Tap("soundButton");
		Assert.Equal("soundOff", Look("soundButton"));
		Assert.True(Scene.Saved(prefs, "soundStatus=1"));
		// Turning sound off leaves the music source unmuted; only the music button mutes it.
		Assert.False(Music.mute);
		Scene.Tap("musicButton");
		Assert.Equal("musicOff", Look("musicButton"));
		Assert.True(Scene.Saved(prefs, "musicStatus=1") && Music.mute);
		Scene.Tap("musicButton");
		Assert.Equal("musicOn", Look("musicButton"));
		Assert.True(Scene.Saved(prefs, "musicStatus=0") && !Music.mute);
	}

	[Fact]
	public void More_apps_opens_the_store() {
		Menu();
		Scene.Tap("moreAppsButton");
		Assert.Contains(Engine.log, l => l.StartsWith("url opened: https://play.google.com/store/"));
	}

	[Fact]
	public void About_scrolls_follows_a_drag_and_closes() {
		Menu();
		Scene.Tap("aboutButton");
		// 0.9 s after the tap the page is not drawn yet and aboutButton has left its resting x of
		// -36; by 1.1 s the page is drawn.
		Host.Do("wait 0.9");
		Assert.False(Scene.Shows("aboutTexture"));
		Assert.NotEqual(-36, At("aboutButton").x);
		Host.Do("wait 0.2");
		float y = Scene.Drawn("aboutTexture").y;
		Host.Do("wait 1");
		// Left alone, the page rises 100 pixels per second, 2 per frame.
		Assert.Equal(y - 100, Scene.Drawn("aboutTexture").y, 1);
		Host.Do("touch 640 360");
		Host.Do("move 0 10");
		Assert.Equal(y - 144, Scene.Drawn("aboutTexture").y, 1);
		Host.Do("move 0 1000");
		Host.Do("release");
		Assert.Equal(72 + 720, Scene.Drawn("aboutTexture").y); // wrapped to the bottom
		Host.Do("click 1170 30");
		Assert.False(Scene.Shows("aboutTexture"));
		Assert.Equal(-28, At("aboutButton").x);

		Host.Do("wait 4");
		Scene.Tap("aboutButton");
		Host.Do("wait 1.6"); // the slide-out is over
		Host.Do("key escape");
		Assert.False(Scene.Shows("aboutTexture"));
		Assert.Equal(-28, At("aboutButton").x);
	}

	[Fact]
	public void Help_pages_step_with_wrap_and_close() {
		Menu();
		Scene.Tap("helpButton");
		Host.Do("wait 1.1");
		Assert.True(Scene.Shows("helpTexture0"));
		// A click at x 1150 steps forward and one at x 80 steps back: 0 to 1, back twice to 3,
		// then forward wraps to 0.
		Host.Do("click 1150 400");
		Assert.True(Scene.Shows("helpTexture1"));
		Host.Do("click 80 400");
		Host.Do("click 80 400");
		Assert.True(Scene.Shows("helpTexture3"));
		Host.Do("click 1150 400");
		Assert.True(Scene.Shows("helpTexture0"));
		float width = Scene.Drawn("leftArrowTexture").width;
		Host.Do("wait 0.1");
		Assert.NotEqual(width, Scene.Drawn("leftArrowTexture").width);
		Host.Do("click 50 600");
		Assert.False(Scene.Shows("helpTexture0"));
		Assert.Equal(-28, At("helpButton").x);

		Scene.Tap("helpButton");
		Host.Do("wait 1.1");
		Host.Do("key escape");
		Assert.False(Scene.Shows("helpTexture0"));
	}

	[Fact]
	public void Intro_and_start_request_their_level_a_second_later() {
		Menu();
		Scene.Tap("introButton");
		Host.Do("wait 0.9");
		Assert.False(Levelled);
		Host.Do("wait 0.2");
		// The request comes about a second after the tap: absent at 0.9 s, there by 1.1 s.
		Assert.Contains("level requested: 0", Engine.log);
		Assert.True(Engine.ended);
		Menu();
		Scene.Tap("startButton");
		Host.Do("wait 1.1");
		Assert.Contains("level requested: 3", Engine.log);
	}

	[Fact]
	public void Escape_toggles_the_quit_dialog_whose_yes_quits() {
		Menu();
		Host.Do("key escape");
		Assert.True(Scene.Shows("quitTexture"));
		// With the dialog open, (760, 400) closes it without quitting, and (480, 400) quits.
		Host.Do("click 760 400");
		Assert.False(Scene.Shows("quitTexture"));
		Host.Do("key escape");
		Host.Do("key escape");
		Assert.False(Scene.Shows("quitTexture"));
		Host.Do("key escape");
		Host.Do("click 480 400");
		Assert.Equal("quit", Engine.log.Last());
		Assert.True(Engine.ended);
	}

	[Fact]
	public void Swipes_empty_space_and_taps_while_sliding_out_do_nothing() {
		string prefs = Menu();
		// A touch that moves before its release counts as no tap, whichever way it moves, and a
		// touch on empty space does nothing, so only the opening slide sound is logged.
		foreach (string swipe in new[] { "move 20 5", "move -20 -5" }) { // away from and toward the origin
			Host.Do("touch soundButton");
			Host.Do(swipe);
			Host.Do("release");
		}
		Host.Do("touch 640 100");
		Host.Do("release");
		Assert.Equal(new[] { "sound played: slidSound" }, Engine.log);
		// A tap while intro's slide-out runs is ignored: the sound setting is neither changed nor
		// saved.
		Scene.Tap("introButton");
		Scene.Tap("soundButton");
		Assert.Equal("soundOn", Look("soundButton"));
		Assert.False(Scene.Saved(prefs, "soundStatus=1"));
	}
}
