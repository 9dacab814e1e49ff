/*
 * Drives the garage scene through Host with pixel clicks and the escape key, then checks which car
 * placeholder is active, each body material's colour, what GUI.drawn shows and which settings
 * reach the file. Each test opens a scene on its own fresh temporary settings file, so one test's
 * saved lines never reach another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests {
	/// <summary>
	/// Swatches sit in a row at y 60, 141 pixels apart from x 53: Swatch(3) clicks (476, 60), the
	/// fourth colour in Host's list, green.
	/// </summary>
	static void Swatch(int index) => Host.Do($"click {53 + 141 * index} 60");

	static bool[] Active => Enumerable.Range(0, 4).Select(i => Host.Find("cars" + i).active).ToArray();

	static Color Body(int car) => Host.Find("body" + car).renderer.material.color;

	// The swatch texture drawn where the marker is.
	static string Marked => GUI.drawn.First(d => d.name != "selectTexture" && d.rect.Equals(Scene.Drawn("selectTexture"))).name;

	[Fact]
	public void Opens_on_the_saved_car_and_colours_with_the_menus_settings() {
		// car0=3 and car2=5 pick green and orange from Host's list, and musicStatus=1 leaves the
		// music source muted while the sound source stays on.
		Scene.Open("garage", "selectedCar=2", "car0=3", "car2=5", "musicStatus=1");
		Assert.Equal(new[] { false, false, true, false }, Active);
		Assert.Equal(new Color(0, 1, 0), Body(0));
		Assert.Equal(new Color(1, .5f, 0), Body(2));
		Assert.Equal(10, GUI.drawn.Count(d => d.rect.y < 20)); // nine swatches and the marker
		Assert.Equal("OrangeTexture", Marked);
		Assert.True(Scene.Shows("carParameters2"));
		Assert.True(Host.Find("musicSource").audio.mute);
		Assert.False(Host.Find("soundSource").audio.mute);
	}

	[Fact]
	public void A_swatch_paints_the_shown_car_and_is_saved() {
		string prefs = Scene.Open("garage");
		Swatch(3);
		Assert.Equal(new Color(0, 1, 0), Body(0));
		Assert.True(Scene.Saved(prefs, "car0=3") && Scene.Saved(prefs, "selectedColor=3"));
		Assert.Contains("sound played: buttonSound", Engine.log);
		Assert.Equal("greenTexture", Marked);

		Scene.Open("garage", "soundStatus=1");
		Swatch(8);
		Assert.Equal(new Color(1, 1, 0), Body(0));
		Assert.DoesNotContain("sound played: buttonSound", Engine.log);
	}

	[Fact]
	public void A_click_on_no_button_changes_nothing() {
		string prefs = Scene.Open("garage");
		Host.Do("click 640 700");
		Assert.Empty(Engine.log);
		// Scene.Open wrote the file with no lines, and the stray click added none.
		Assert.Empty(System.IO.File.ReadAllLines(prefs));
		Assert.Equal(new[] { true, false, false, false }, Active);
	}

	[Fact]
	public void The_arrows_browse_the_cars_with_wrap() {
		Scene.Open("garage", "car3=7");
		// Each of these arrow clicks moves one car on, so after car3 the next goes back to car0;
		// car3's saved 7 paints it red.
		Host.Do("click 100 430");
		Assert.Equal(new[] { false, true, false, false }, Active);
		Assert.True(Scene.Shows("carParameters1"));
		Host.Do("click 1130 430");
		Host.Do("click 1130 430");
		Assert.Equal(new[] { false, false, false, true }, Active);
		Assert.Equal(new Color(1, 0, 0), Body(3));
		Assert.Equal("redTexture", Marked);
		Assert.True(Scene.Shows("carParameters3"));
		Host.Do("click 100 430");
		Assert.Equal(new[] { true, false, false, false }, Active);
	}

	[Fact]
	public void Back_and_continue_request_their_level_with_an_ad_and_escape_goes_back_quietly() {
		Scene.Open("garage");
		Host.Do("click 100 570");
		// The click's frame logs the press, then the button sound, the level request and the ad
		// request; escape requests level 0 with none of the others.
		Assert.Equal(new[] { "press", "sound played: buttonSound", "level requested: 0", "ad asked for" }, Engine.log);
		Assert.True(Engine.ended);
		Scene.Open("garage");
		Host.Do("click 1100 570");
		Assert.Equal(new[] { "press", "sound played: buttonSound", "level requested: 2", "ad asked for" }, Engine.log);
		Scene.Open("garage");
		Host.Do("key escape");
		Assert.Equal(new[] { "level requested: 0" }, Engine.log);
	}

	[Fact]
	public void Choices_are_there_in_the_next_run() {
		string prefs = Scene.Open("garage");
		Host.Do("click 100 430");
		Swatch(6);
		// Building again on the same file stands for the next run: car1 and pink, swatch 6, come
		// back from it.
		Host.Build("garage", prefs);
		Assert.Equal(new[] { false, true, false, false }, Active);
		Assert.Equal(new Color(1, .75f, .8f), Body(1));
		Assert.Equal("pinkTexture", Marked);
	}
}
