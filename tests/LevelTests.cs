/*
 * Checks the Valley level flow: the begin dialog pausing the game and stepping on Jump, HUD
 * counts, win and lose dialogs leading back to the Menu, and Restart and Cancel. Line gives the
 * name of the first object with a tag, or null when there is none, so a closed dialog reads as
 * null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests {
	static string Line(string tag) { return GameObject.FindGameObjectWithTag(tag)?.name; }

	[Fact]
	public void BeginDialogPausesAndJumpShowsLinesInNameOrder() {
		// The level is loaded directly rather than through Play.Start, so the dialog objects can
		// be changed between the first frames.
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel("Valley");
		Engine.Frame(0.02f);
		// Renaming begin1 to begin3 leaves begin2 as the lowest name, so begin2 shows next and the
		// renamed object follows it on Jump.
		GameObject.Find("begin1").name = "begin3";
		Engine.Frame(0.02f);
		Assert.Equal("begin2", Line("dialogbegin"));
		Assert.Equal(0, Time.timeScale);
		Program.Run("press", "Jump");
		Assert.Equal("begin3", Line("dialogbegin"));
		// The game stays stopped until the last line is dismissed; then time scale and the running
		// flag both return.
		Assert.False(GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().getGameRunning());
		Program.Run("press", "Jump");
		Assert.Null(Line("dialogbegin"));
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().getGameRunning());
		Application.LoadLevel("Valley");
		Engine.Frame(0.02f);
		// With every begin line untagged there is no dialog to show, so time is never paused.
		foreach (GameObject line in GameObject.FindGameObjectsWithTag("dialogbegin")) line.tag = "Untagged";
		Engine.Frame(0.02f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HudCountsFriendsAndEnemiesWithNeutralAsEnemy() {
		GameObject player = Play.Valley();
		player.GetComponent<SoldierScript>().loseLife(10);
		Play.Wait(0.04f);
		// Life 100 minus 10 gives 90. The two red-side bases are the red base plus the neutral
		// one, which counts as an enemy.
		Assert.Equal(new[] { "0", "0", "1", "2", "90" }, new[] { "whitesoldiertext", "whitebasetext", "redsoldiertext", "redbasetext", "healthtext" }.Select(Play.Text));
		// Handing the neutral base to white moves it from the red count to the white count, giving
		// 1 and 1.
		GameObject.Find("NeutralBase").GetComponent<FactionObject>().setFactionName("white");
		Play.Wait(0.04f);
		Assert.Equal("1", Play.Text("whitebasetext"));
		Assert.Equal("1", Play.Text("redbasetext"));
	}

	[Fact]
	public void WinShowsDialogThenUnlocksTheLevelAndOpensTheCampaign() {
		Play.Valley();
		PlayerPrefs.SetInt("levelPlaying", 2);
		PlayerPrefs.SetInt("levelUnlocked", 1);
		// All bases white and the one soldier gone is the win condition.
		foreach (GameObject b in GameObject.FindGameObjectsWithTag("base")) b.GetComponent<FactionObject>().setFactionName("white");
		Object.Destroy(GameObject.FindGameObjectWithTag("soldier"));
		Play.Wait(0.04f);
		Assert.Equal("win1", Line("dialogwin"));
		Assert.Equal(0, Time.timeScale);
		Program.Run("press", "Jump");
		Program.Run("press", "Jump");
		Assert.Equal("Menu", Application.loadedLevelName);
		// Winning while playing level 2 with level 1 unlocked raises the unlocked level to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlocked"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("menucampaign"));
		PlayerPrefs.SetInt("levelUnlocked", 3);
		// A win with levelPlaying still 2 leaves an unlocked value of 3 in place, so the value is
		// never lowered.
		new GameObject("gc").AddComponent<GameController>().winLevel();
		Assert.Equal(3, PlayerPrefs.GetInt("levelUnlocked"));
	}

	[Fact]
	public void LoseShowsDialogThenTheStartMenu() {
		GameObject player = Play.Valley();
		// 100 is the full life, so this kills the player.
		player.GetComponent<SoldierScript>().loseLife(100);
		Play.Wait(0.04f);
		Assert.Equal("lose1", Line("dialoglose"));
		Program.Run("press", "Jump");
		Program.Run("press", "Jump");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("menustart"));
	}

	[Fact]
	public void CancelQuitsToTheMenuAndRestartReloads() {
		GameObject player = Play.Valley();
		player.transform.position = new Vector3(5, 0.5f, 5);
		// Restart reloads the level: the begin dialog returns and the player is back at x 0.
		Program.Run("click", "Restart");
		Assert.Equal("begin1", Line("dialogbegin"));
		Assert.Equal(0, GameObject.FindGameObjectWithTag("player").transform.position.x);
		Program.Run("press", "Cancel");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
