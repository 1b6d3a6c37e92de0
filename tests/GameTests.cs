/*
 * Drives the game through Scenes.Command and Engine as a player would, and checks which objects
 * are active, what PlayerPrefs hold and which lines the stub engine printed. Engine, PlayerPrefs
 * and the redirected Console are static, so the assembly attribute turns off parallel runs and the
 * constructor resets them before each test. The helpers either walk the menus from Splash or load
 * GamePlay or GameOver directly with prefs already saved.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of the game, played through the start's scenes as a player would.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with empty prefs and a fresh
	/// capture; every Load then rebuilds its scene from the registered builders.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		Scenes.Register();
	}

	static void Do(params string[] commands) { foreach (var c in commands) Scenes.Command(c); }
	/// <summary>
	/// First throws when no object has that name, and Load clears Engine.objects, so only names
	/// from the scene loaded last can be found.
	/// </summary>
	static GameObject O(string name) => Engine.objects.First(o => o.name == name);
	static bool Shown(params string[] names) => names.All(n => O(n).activeInHierarchy);
	static string Text(string name) => O(name).GetComponent<Text>().text;
	static Button LevelButton(int n) => O("level " + n).GetComponent<Button>();
	/// <summary>
	/// The newline makes the text end a line, so "volume 1" does not match "volume 10"; a longer
	/// line ending in the same text still matches.
	/// </summary>
	bool Printed(string line) => output.ToString().Contains(line + Environment.NewLine);
	static void Menu() { Engine.Load("Splash"); Engine.Run(3); }
	static void Levels() { Menu(); Do("click PlayButton", "wait 2", "click Next"); }

	/// <summary>
	/// Earning starts at 100, so a level end that saves 0 can be told apart from one that saves
	/// nothing.
	/// </summary>
	static void Play(int level)
	{
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("Earning", 100);
		Engine.Load("GamePlay");
	}

	/// <summary>
	/// Loads GameOver at once with the prefs GameManagerScript.EndLevel would leave, plus a fixed
	/// 40 s and a total of 200.
	/// </summary>
	static void Over(string outcome, int level, int unlocked)
	{
		PlayerPrefs.SetString("GameOver", outcome);
		PlayerPrefs.SetInt("Level", level);
		PlayerPrefs.SetInt("UnlockedLevel", unlocked);
		PlayerPrefs.SetInt("Time", 40);
		PlayerPrefs.SetInt("Earning", outcome == "LevelComplete" ? 100 : 0);
		PlayerPrefs.SetInt("TotalEarning", 200);
		Engine.Load("GameOver");
	}

	[Fact]
	public void SplashInitialisesAdsAndLoadsTheMainMenuAfterThreeSeconds()
	{
		Engine.Load("Splash");
		// 2.9 s is 145 frames of 0.02 s; the 0.1 s run after it brings the total to 150 frames,
		// exactly 3 s.
		Engine.Run(2.9f);
		Assert.True(Printed("ads initialised") && Engine.scene == "Splash");
		Engine.Run(0.1f);
		Assert.Equal("MainManager", Engine.scene);
	}

	[Theory]
	[InlineData(0, "lowimage", 2, "steering", "soundOff")]
	[InlineData(1, "mediumimage", 3, "tilt", "soundOn")]
	[InlineData(2, "highimage", 5, "buttons", "soundOff")]
	public void MenuRestoresTheSavedSettings(int saved, string image, int qualityLevel, string controls, string soundIcon)
	{
		PlayerPrefs.SetInt("quality", saved);
		PlayerPrefs.SetInt("Controls", saved);
		// Sound gets saved % 2, so rows 0, 1 and 2 store 0, 1 and 0, and the expected volume is 1
		// for a stored 0 and 0 for a stored 1.
		PlayerPrefs.SetInt("Sound", saved % 2);
		Menu();
		Assert.True(Printed("banner shown"));
		// Assert.Single with a predicate fails unless exactly one of the three names is shown, and
		// it returns that name.
		Assert.Equal(image, Assert.Single(new[] { "lowimage", "mediumimage", "highimage" }, n => Shown(n)));
		Assert.Equal(controls, Assert.Single(new[] { "steering", "tilt", "buttons" }, n => Shown(n)));
		Assert.Equal(soundIcon, Assert.Single(new[] { "soundOn", "soundOff" }, n => Shown(n)));
		Assert.Equal(qualityLevel, QualitySettings.GetQualityLevel());
		Assert.Equal(1 - saved % 2, AudioListener.volume);
	}

	[Fact]
	public void SettingsDialogOpensAndClosesWithAClick()
	{
		Menu();
		Do("click Settings");
		Assert.True(Shown("settingsDialogue") && Printed("sound click"));
		Do("click Cross");
		Assert.False(Shown("settingsDialogue"));
	}

	// Saved as -1, a setting matches no branch of MenuManager.Start and every choice starts shown.
	[Theory]
	[InlineData("SteeringFun", "Controls", 0, "steering", "tilt", "buttons", "sound click")]
	[InlineData("TiltFun", "Controls", 1, "tilt", "steering", "buttons", "sound click")]
	[InlineData("ButtonsFun", "Controls", 2, "buttons", "steering", "tilt", "sound click")]
	[InlineData("SoundOnFun", "Sound", 1, "soundOn", "soundOff", "soundOff", "volume 0")]
	[InlineData("SoundOffFun", "Sound", 0, "soundOff", "soundOn", "soundOn", "volume 1")]
	[InlineData("QualityLow", "quality", 0, "lowimage", "mediumimage", "highimage", "quality level 2")]
	[InlineData("QualityMedium", "quality", 1, "mediumimage", "lowimage", "highimage", "quality level 3")]
	[InlineData("QualityHigh", "quality", 2, "highimage", "lowimage", "mediumimage", "quality level 5")]
	public void SettingButtonsSaveTheChoiceAndShowOnlyIt(string button, string key, int saved, string shown, string hidden, string alsoHidden, string line)
	{
		PlayerPrefs.SetInt(key, -1);
		Menu();
		Do("click " + button);
		Assert.Equal(saved, PlayerPrefs.GetInt(key));
		Assert.True(Shown(shown) && !Shown(hidden) && !Shown(alsoHidden) && Printed(line));
	}

	[Fact]
	public void PlayShowsVehicleSelectionAfterTwoSeconds()
	{
		Menu();
		// 1.9 s is 95 frames, 5 short of the 2 s delay, so loading is still shown and the panel is
		// still hidden.
		Do("click PlayButton", "wait 1.9");
		Assert.True(Shown("loading") && Printed("interstitial ad shown") && !Shown("vehicleSelectionPanel"));
		Do("wait 0.1");
		Assert.True(Shown("garage", "buses", "vehicleSelectionPanel", "vehicleSelectionScript"));
		Assert.False(Shown("mainMenuPanel") || Shown("levelSelectionScript") || Shown("loading"));
	}

	[Fact]
	public void MoreAppsAndRateUsOpenTheStoreAndExitQuits()
	{
		Menu();
		Do("click MoreAppsButton", "click RateUs", "click ExitDialogYesButton");
		Assert.True(Printed("opened https://play.google.com/store/apps/dev?id=0000000000000000000"));
		Assert.True(Printed("opened https://play.google.com/store/apps/details?id=com.example.busgame") && Printed("quit"));
	}

	[Fact]
	public void SelectingTheVehicleShowsLevelSelection()
	{
		Levels();
		Assert.False(Shown("vehicleSelectionPanel") || Shown("city") || Shown("bus"));
		Assert.True(Shown("levelSelectionPanel", "levelSelectionScript"));
	}

	[Fact]
	public void LevelButtonsShowTheUnlockedLevelsFromOneOnTheFirstRun()
	{
		Levels();
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.True(LevelButton(1).interactable && LevelButton(1).GetComponent<Image>().color.r == 255 && !LevelButton(2).interactable);
		PlayerPrefs.SetInt("UnlockedLevel", 15);
		// Five frames with no reload are expected to bring the buttons in line with the newly
		// saved value.
		Do("wait 0.1");
		Assert.True(LevelButton(15).interactable && !Shown("unlockaddbutton"));
	}

	[Fact]
	public void LoadLevelSavesTheLevelAndLoadsGamePlayAfterTwoSeconds()
	{
		Levels();
		Do("click LoadLevel 2", "wait 1.9");
		Assert.True(Shown("loading") && Printed("video ad shown") && Engine.scene == "MainManager");
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Do("wait 0.1");
		Assert.Equal("GamePlay", Engine.scene);
	}

	[Fact]
	public void UnlockButtonUnlocksOneMoreLevelAtOnce()
	{
		Levels();
		Do("click levelunlockadd");
		Assert.True(Printed("interstitial ad shown") && LevelButton(2).interactable);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void BackReturnsToVehicleSelectionAfterTwoSeconds()
	{
		Levels();
		Do("click Back", "wait 1.9");
		Assert.True(Shown("levelSelectionPanel"));
		Do("wait 0.1");
		Assert.True(Shown("vehicleSelectionPanel", "city", "bus") && !Shown("levelSelectionPanel") && !Shown("loading"));
	}

	[Fact]
	public void OnlyTheLevelsEndParkingIsShown()
	{
		Play(3);
		// Every Level-N is built hidden under endpark, so exactly one, the one for level 3, must
		// have been shown.
		Assert.Equal(3, Assert.Single(Enumerable.Range(1, 15), i => Shown("Level-" + i)));
	}

	[Fact]
	public void PassengersBoardAtTheStopWhileTheBusIsHeldSevenSeconds()
	{
		Play(2);
		// The bus gets OnTriggerEnter with the Passenger collider; the test expects that collider
		// to be off afterwards, and an off collider makes later trigger commands do nothing.
		Do("trigger Passenger");
		Assert.Same(O("Level-2").transform, O("minimap").GetComponent<bl_MiniMapItem>().Target);
		Assert.False(O("Passenger").GetComponent<BoxCollider>().enabled);
		// Enterdoor is 3 units from the waiting passenger, who walks 3 units a second once the
		// door is found 0.2 s after Start, so it reaches the door by about 1.2 s and hides itself.
		Do("wait 1.5");
		Assert.Equal(O("Enterdoor").transform.position, O("waiting passenger").transform.position);
		Assert.True(!Shown("waiting passenger") && O("bus").GetComponent<Rigidbody>().isKinematic);
		Do("wait 5.5");
		Assert.False(O("bus").GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void EndPositionDropsPassengersAndCompletesTheLevelAfterThreeSeconds()
	{
		Play(1);
		Do("wait 0.2", "trigger EndPosition", "wait 1.5");
		Assert.Equal(O("Exitdoor").transform.position, O("drop-off passenger").transform.position);
		Assert.All(Engine.objects.Where(o => o.name.StartsWith("passengerpoint")), p => Assert.True(p.activeSelf == (p.name == "passengerpoint 1") && p.transform.parent == null));
		// EndLevel runs with timePlayed at most 0.2 + 1.5 + 1.6 = 3.3 s, and the cast to int saves
		// 3.
		Do("wait 1.6");
		Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
		Assert.Equal(3, PlayerPrefs.GetInt("Time"));
		Assert.Equal(100, PlayerPrefs.GetInt("Earning"));
	}

	// Play leaves a fare of 100 in "Earning": every end but LevelComplete saves 0 over it.
	[Theory]
	[InlineData("collide Hurdle", "0.95", "Crash")]
	[InlineData("collide Water", "0", "Crash")]
	[InlineData("wait 0", "1.95", "TimeUp")]
	[InlineData("click SkipLevel", "0", "LevelSkipped")]
	public void LevelEndsWithItsOutcomeAndNoEarning(string command, string stillPlaying, string outcome)
	{
		Play(1);
		// A level time of 2 s lets the TimeUp row end within the waits: 1.95 s keeps timePlayed
		// under 2, and the next 0.1 s passes it.
		O("GameManager").GetComponent<GameManagerScript>().levelTime = 2;
		Do(command, "wait " + stillPlaying);
		// Rows with a stillPlaying of "0" skip the scene check, because SkipLevel's load is
		// settled by the Run(0) inside the click command itself.
		Assert.True(stillPlaying == "0" || Engine.scene == "GamePlay");
		Do("wait 0.1");
		Assert.Equal("GameOver", Engine.scene);
		Assert.Equal(outcome, PlayerPrefs.GetString("GameOver"));
		Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
	}

	[Fact]
	public void LevelLoadClearsThePassengersArrivedFlags()
	{
		PassengerDropController.arrived = passengeranimationcontroller.arrived = true;
		Play(1);
		// GameManagerScript.Awake clears both static flags when GamePlay is loaded, before any
		// frame runs.
		Assert.False(PassengerDropController.arrived || passengeranimationcontroller.arrived);
	}

	[Theory]
	[InlineData("TimeUp", "timeUp")]
	[InlineData("Crash", "crash")]
	public void FailedLevelShowsItsPanelAndNoEarning(string outcome, string panel)
	{
		Over(outcome, 2, 2);
		Assert.True(Printed("banner hidden") && Printed("interstitial ad shown") && Printed("sound gameOverClip") && Shown(panel));
		// Over saved Time 40 and, for failed outcomes, Earning 0, so the total stays at the 200 it
		// was given.
		Assert.Equal(" 40 Sec", Text("timeTxt"));
		Assert.Equal(" $ 0", Text("earningTxt"));
		Assert.Equal(200, PlayerPrefs.GetInt("TotalEarning"));
	}

	[Fact]
	public void CompletedLevelAddsTheEarningUnlocksTheNextAndAsksForARating()
	{
		Over("LevelComplete", 3, 3);
		// The saved 200 plus the 100 earned; level 3 equals the unlocked level 3, so 4 is
		// unlocked.
		Assert.Equal(300, PlayerPrefs.GetInt("TotalEarning"));
		Assert.Equal(" $ 100", Text("earningTxt"));
		Assert.Equal(" $ 300", Text("totalEarningTxt"));
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.True(Shown("levelComplete", "nextButton", "dialog"));
	}

	[Fact]
	public void CompletedLevelUnlocksOnlyFromTheLastRatesOnlyEveryThirdUntilRatedAndHasNoNextAtFifteen()
	{
		// Level 2 is below the unlocked 4, so nothing more unlocks and no rating dialog appears; a
		// saved RateUs of 1 keeps the dialog away at level 6 too.
		Over("LevelComplete", 2, 4);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
		Assert.False(Shown("dialog"));
		PlayerPrefs.SetInt("RateUs", 1);
		Over("LevelComplete", 6, 6);
		Assert.False(Shown("dialog"));
		Over("LevelComplete", 15, 15);
		Assert.True(Shown("levelComplete") && !Shown("nextButton"));
	}

	[Fact]
	public void SkippedLevelShowsTheSkipDialogueAndUnlocksOneMoreOnlyFromTheLast()
	{
		Over("LevelSkipped", 4, 4);
		// Level 4 is the last unlocked, so a skip unlocks 5; skipping level 2 with 4 unlocked
		// leaves 4.
		Assert.Equal("You Have Skip Level No 4", Text("skippedLevelText"));
		Assert.True(Shown("skipLevelDialogue") && !Shown("buttons") && !Shown("mainMenuButton") && !Shown("restartButton"));
		Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));
		Over("LevelSkipped", 2, 4);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
	}

	[Fact]
	public void RateDialogOpensTheStoreOrCloses()
	{
		Over("LevelComplete", 3, 3);
		Do("click RateNo");
		Assert.True(!Shown("dialog") && PlayerPrefs.GetInt("RateUs") == 0);
		Over("LevelComplete", 3, 3);
		Do("click RateYes");
		Assert.True(!Shown("dialog") && Printed("opened https://play.google.com/store/apps/details?id=com.example.busgame"));
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
	}

	[Theory]
	[InlineData("Restart", "Crash", 4)]
	[InlineData("Next", "LevelComplete", 5)]
	[InlineData("NextSkip", "LevelSkipped", 5)]
	public void ResultButtonsLoadGamePlayAfterTwoSeconds(string button, string outcome, int level)
	{
		// Restart keeps level 4, while Next and NextSkip save 5; the 1.9 s wait shows that none of
		// them loads before 2 s.
		Over(outcome, 4, 4);
		Do("click " + button, "wait 1.9");
		Assert.Equal("GameOver", Engine.scene);
		Do("wait 0.1");
		Assert.Equal("GamePlay", Engine.scene);
		Assert.Equal(level, PlayerPrefs.GetInt("Level"));
	}

	[Fact]
	public void MainMenuButtonLoadsTheMainMenuAtOnce()
	{
		Over("Crash", 4, 4);
		// The pending load is settled inside the click command, with no wait.
		Do("click MainMenuFun");
		Assert.Equal("MainManager", Engine.scene);
	}
}
