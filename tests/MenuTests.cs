/*
 * Checks the Menu scene: switching between the start and campaign panels by tag, which level
 * buttons are open from levelUnlocked, what a level button stores, and hover text colours.
 * Interactable reads a named button's interactable flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	static bool Interactable(string button) { return GameObject.Find(button).GetComponent<Button>().interactable; }

	[Fact]
	public void StartPanelOpensCampaignAndBackAndQuits() {
		Play.Start("Menu");
		Assert.NotNull(GameObject.FindGameObjectWithTag("menustart"));
		Assert.Null(GameObject.FindGameObjectWithTag("menucampaign"));
		Program.Run("click", "Campaign");
		Assert.Null(GameObject.FindGameObjectWithTag("menustart"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("menucampaign"));
		Program.Run("click", "Back");
		Assert.NotNull(GameObject.FindGameObjectWithTag("menustart"));
		Program.Run("click", "Quit");
		// Quit only sets the engine flag, so the test process keeps running.
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void CampaignUnlocksLevelsUpToOnePastTheLevelReached() {
		Play.Start("Menu");
		Program.Run("click", "Campaign");
		// With nothing saved, only Level1 is open. Levels unlock up to one past levelUnlocked.
		Assert.True(Interactable("Level1"));
		Assert.False(Interactable("Level2"));
		PlayerPrefs.SetInt("levelUnlocked", 1);
		// The panel is reopened before checking, after levelUnlocked changes.
		Program.Run("click", "Back");
		Program.Run("click", "Campaign");
		Assert.True(Interactable("Level2"));
		// Once a level is reached, Continue appears and the label shows that level.
		Assert.NotNull(GameObject.Find("Continue"));
		Assert.Equal("1", GameObject.Find("LabelText").GetComponent<Text>().text);
	}

	[Fact]
	public void LevelButtonStoresTheLevelAndLoadsValley() {
		Play.Start("Menu");
		PlayerPrefs.SetInt("levelUnlocked", 1);
		Program.Run("click", "Campaign");
		Program.Run("click", "Level2");
		// The chosen level number goes to levelPlaying before Valley loads.
		Assert.Equal(2, PlayerPrefs.GetInt("levelPlaying"));
		Assert.Equal("Valley", Application.loadedLevelName);
		Play.Start("Menu");
		Program.Run("click", "Campaign");
		Program.Run("click", "Continue");
		Assert.Equal("Valley", Application.loadedLevelName);
	}

	[Fact]
	public void HoveredButtonTextTurnsRedThenBackToBlue() {
		Play.Start("Menu");
		Program.Run("click", "Campaign");
		Text text = GameObject.Find("Level1Text").GetComponent<Text>();
		// Entering the button itself turns its text red.
		GameObject.Find("Level1").GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
		Assert.Equal(Color.red, text.color);
		Program.Run("hover", "Level1Text");
		Program.Run("hover", "BackText");
		// Hovering another button returns Level1's text to blue 44, 95, 195 and turns BackText
		// red.
		Assert.Equal((Color)new Color32(44, 95, 195, 255), text.color);
		Assert.Equal(Color.red, GameObject.Find("BackText").GetComponent<Text>().color);
	}
}
