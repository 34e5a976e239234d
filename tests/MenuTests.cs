/*
 * Tests drive the menu and level-selection scenes frame by frame. Each one starts from a reset
 * engine with assets and the menu scene loaded, advances time with Engine.Step or Scenes.Run, and
 * then checks scene names, UI state and the shared GameManager.instance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Disposition = LevelSelectionManager.e_diposition;

// The menu and level-selection scenes of the example.
public class MenuTests {
	/// <summary>
	/// xUnit creates a new instance for each test, so every test begins with its own reset and
	/// freshly loaded menu scene.
	/// </summary>
	public MenuTests() {
		Engine.Reset();
		Scenes.Assets();
		Scenes.Menu();
	}

	[Fact]
	public void StartGameLoadsChooseLevelAndKeepsTheGameManager() {
		Engine.Step(0.02f);
		GameObject.Find("ManagerB").SendMessage("StartGame");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		// ManagerB is gone after the scene load, but GameManager.instance survives it.
		Assert.Null(GameObject.Find("ManagerB"));
		Assert.NotNull(GameManager.instance);
	}

	[Theory]
	[InlineData(true, 0.2f)]
	[InlineData(false, 0.8f)]
	public void ImageFadesOverItsDurationThenIsDestroyed(bool fadeIn, float alphaAtAFifth) {
		GameObject.Find("Logo").GetComponent<DestroyAfter>().fadeIn = fadeIn;
		Engine.Step(0.02f);
		// At 0.2 s, a fifth of the fade, alpha is 0.2 when fading in and 0.8 when fading out.
		Scenes.Run(0.2f);
		Assert.Equal(alphaAtAFifth, GameObject.Find("Logo").GetComponent<Image>().canvasRenderer.GetAlpha(), 2);
		// With 1.02 s elapsed in total, the fade is over and the logo must have been destroyed.
		Scenes.Run(0.82f);
		Assert.Null(GameObject.Find("Logo"));
	}

	[Fact]
	public void LevelListShowsEveryLevelLockedOrNumberedWithItsStarsAndLaunchesIt() {
		Engine.Step(0.02f);
		LevelSelectionManager list = Scenes.ChooseLevel(Disposition.HORIZONTAL);
		list.InitLevelSelection();
		// Ten children after two calls shows that a repeated InitLevelSelection does not add
		// duplicate buttons.
		list.InitLevelSelection();
		Assert.Equal(10, list.transform.childCount);
		Transform open = list.transform.GetChild(0), locked = list.transform.GetChild(9);
		Assert.Equal("1", open.FindChild("LevelTitle").GetComponent<Text>().text);
		Assert.True(open.GetComponent<Button>().interactable && open.FindChild("star3").gameObject.activeSelf);
		Assert.Equal("", locked.FindChild("LevelTitle").GetComponent<Text>().text);
		Assert.False(locked.GetComponent<Button>().interactable || locked.FindChild("star0").gameObject.activeSelf);
		// Clicking the button at index 1 sets CurrentLevel to 2, so levels are numbered from 1.
		list.transform.GetChild(1).GetComponent<Button>().onClick.Invoke();
		Assert.Equal(2, GameManager.instance.CurrentLevel);
		Assert.Equal("ControlMenu", Application.loadedLevelName);
	}

	[Fact]
	public void WebBuildsLaunchTheWebControlMenu() {
		Engine.Step(0.02f);
		GameManager.instance.forWeb = true;
		Scenes.ChooseLevel(Disposition.HORIZONTAL).LaunchLevel(4);
		Assert.Equal("WebControlMenu", GameManager.instance.GameState);
	}

	[Theory]
	[InlineData(Disposition.HORIZONTAL, -550, 0)]
	[InlineData(Disposition.VERTICAL, -110, -550)]
	[InlineData(Disposition.GRID_VERTICAL, -330, -220)]
	[InlineData(Disposition.GRID_HORIZONTAL, -450, -165)]
	public void ContentIsSizedForTheDisposition(Disposition disposition, float left, float bottom) {
		LevelSelectionManager list = Scenes.ChooseLevel(disposition);
		list.InitLevelSelection();
		Assert.Equal(new Vector2(left, bottom), list.GetComponent<RectTransform>().offsetMin);
	}

	[Fact]
	public void HeldButtonsScrollWithinZeroAndOne() {
		LevelSelectionManager list = Scenes.ChooseLevel(Disposition.HORIZONTAL);
		list.SetPressingNextLevel(true);
		// Holding the button for 1.2 s pushes the scrollbar to its end, where it stays at 1;
		// holding the other button brings it back and it stays at 0.
		Scenes.Run(1.2f);
		Assert.Equal(1, list.ScrollBarHorizontalComponent.value);
		list.SetPressingNextLevel(false);
		list.SetPressingPrevLevel(true);
		Scenes.Run(1.2f);
		Assert.Equal(0, list.ScrollBarHorizontalComponent.value);
	}
}
