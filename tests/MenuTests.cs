/*
 * Checks the main menu: the start scene loading it, the page buttons, the Play button that loads
 * the game level, and that a click just beside any button changes nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	[Fact]
	public void BootLoadsTheMenuOnItsFirstFrame()
	{
		// The menu level has to be registered before the start scene's first frame asks for it.
		Engine.Levels["menu"] = () => Add<MenuMain>("Menu");
		Load(() => Add<StartScene>("Start"));
		Engine.Frame();
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Menu"));
	}

	[Fact]
	public void MenuPagesAndPlay()
	{
		Engine.Levels["scene"] = () => { };
		// The cursor is hidden first so the test can see the menu show it.
		Screen.showCursor = false;
		Load(() => Add<MenuMain>("Menu"));
		Engine.Frame();
		Assert.True(Screen.showCursor);
		Assert.Equal(0.015f, RenderSettings.ambientLight.r);
		// A 150 wide title box at x = 325 is centred on the 800 wide screen.
		Assert.Contains(Engine.Gui, g => g.Kind == "Box" && g.Rect.Equals(new Rect(325, 25, 150, 30)));
		Engine.Click("Instructions");
		Engine.Frame();
		Assert.Contains(Engine.Gui, g => g.Kind == "TextArea" && g.Text.StartsWith("Use WASD"));
		Engine.Click("Return");
		Engine.Frames(2);
		Engine.Click("Credits");
		Engine.Frame();
		Assert.Contains(Engine.Gui, g => g.Kind == "TextArea" && g.Text.StartsWith("Game:"));
		Engine.Click("Return");
		Engine.Frames(2);
		Engine.Click("Play");
		Engine.Frame();
		Assert.Equal("scene", Application.loadedLevelName);
	}

	[Fact]
	public void ClickBesideAButtonChangesNothing()
	{
		Engine.Levels["scene"] = () => { };
		var menu = Load<MenuMain>();
		foreach (int page in new[] { 1, 2, 3 })
		{
			menu.menu = page;
			Engine.Frame();
			foreach (var button in Engine.Gui.Where(g => g.Kind == "Button").ToList())
			{
				// One pixel left of the button's rect lies outside it, so the button reports no
				// click and the page stays.
				Engine.Click(button.Rect.x - 1, button.Rect.y + 1);
				Engine.Frame();
				Assert.Equal(page, menu.menu);
			}
		}
		// Play was never pressed, so the level is still test.
		Assert.Equal("test", Application.loadedLevelName);
	}

	static MenuMain Load<T>()
	{
		MenuMain menu = null;
		Load(() => menu = Add<MenuMain>("Menu"));
		return menu;
	}
}
