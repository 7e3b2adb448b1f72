/*
 * Jobs 1 to 6: the title screen, the story, skipping it, and the controls, credits and collective
 * screens; and the story's error path.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TitleTests
{
	[Fact]
	public void TitleDrawsButtonsPromptsAndCursor()
	{
		// PointButton picks a title button by index: 1 shows the controls prompt and hover
		// texture, 3 the collective prompt and 0 the play prompt. The gold cursor is centred on
		// the mouse x, and half a second of horizontal axis input moves the interface cursor more
		// than 200 pixels right of the mouse.
		Start();
		Assert.True(Drawn("title") && Drawn("titleUnderline") && Drawn("playButton") && Drawn("collectiveButton"));
		Assert.True(Drawn("Use Mouse to move Cursor"));

		PointButton(1);
		Assert.True(Drawn("Click mouse to view Controls") && Drawn("buttonHover"));
		PointButton(3);
		Assert.True(DrawnStarting("Click mouse to learn about"));
		PointButton(0);
		Assert.True(DrawnStarting("Click mouse to play"));
		Drawn cursor = Engine.drawn.Find(d => d.texture == "goldCursor");
		Assert.Equal(Input.mousePosition.x, cursor.rect.x + cursor.rect.width / 2, 1);

		Do("axis Horizontal 1 0.5");
		Assert.True(InterfaceScript.cursorPos.x > Input.mousePosition.x + 200);
	}

	[Fact]
	public void StoryWaitsForEachActionThenStartsPlay()
	{
		// Walks the whole story, with each page advancing only after the action it asks for. Those
		// actions include rotating with an arrow key, clicking the planet at the back and carrying
		// the frog and the scientist across.
		Start();
		Do("key Space", "wait 1.5");
		Assert.True(DrawnStarting("There once was a story"));
		Do("key Space", "wait 3.5");
		Assert.True(Drawn("Use the left and right arrows on your keyboard to rotate the planet"));
		Do("key LeftArrow 1.5", "wait 0.5");
		Assert.True(Drawn("Click the planet in the back to switch views"));
		Do("point NaturalPlanet", "click", "wait 5");
		Assert.True(Natural.m_inFront);
		Do("key Space", "wait 2.5", "key Space", "wait 2.5", "key Space", "wait 2.5");
		Assert.True(Drawn("Click on a Natural Object to pick it up"));

		InteractiveObject frog = On(Natural, "Frog");
		Carry(frog);
		Assert.Equal(Manufactured, frog.m_planet);
		Do("wait 2");
		Carry(On(Natural, "Scientist"));
		Assert.Equal(Manufactured, On(Manufactured, "Scientist").m_planet);
		Do("wait 2", "point ManufacturedPlanet", "click", "wait 5");
		Assert.True(Manufactured.m_inFront);
		Do("key Space", "wait 2.5");
		Assert.True(DrawnStarting("Find the Natural Object and pick it up"));

		// Clicking empty space while holding the frog sounds the error and asks for a building.
		// Dropping the frog on the industrial building then makes the IndustrialFrog clone.
		Do(Aim(frog), "click", "wait 0.3", "mouse 100 900", "click");
		Assert.Contains("errorSound", Heard);
		Assert.StartsWith("Click a Manufactured Building", TitleGUI.CurrentInstructions);
		Do(Aim(On(Manufactured, "Industrial")), "wait 0.2", "click", "wait 5");
		Assert.NotNull(Clone("IndustrialFrog"));
		// Seven more pages follow with input off; only after the last one does play start, with
		// the clock running and rotation allowed.
		for (int page = 0; page < 7; page++)
		{
			Assert.False(GlobalScript.inputEnabled);
			Do("key Space", "wait 2.5");
		}
		Assert.True(GlobalScript.inputEnabled && GameScript.startTime && TitleGUI.canRotate);
	}

	[Fact]
	public void EscapeSkipsTheStoryAndSkipSplashSkipsItAll()
	{
		// Escape during the story jumps to the health hint. With skipSplash, a single Space or a
		// click on button 0 is enough to start play, and no story text is drawn. The manufactured
		// planet then ends at the front position.
		Start();
		Do("key Space", "wait 1.5", "key Escape", "wait 2");
		Assert.True(DrawnStarting("Hover over a planet’s core to monitor its health"));
		Do("key Space", "wait 2.5");
		Assert.True(GlobalScript.inputEnabled && GameScript.startTime);

		Start(skipSplash: true);
		Do("key Space", "wait 1.2");
		Assert.True(GlobalScript.inputEnabled && GameScript.startTime);
		Assert.DoesNotContain(Engine.drawn, d => d.text != null && d.text.StartsWith("There once"));
		Do("wait 2");
		Assert.Equal(InterfaceScript.planetFrontPos.position, Manufactured.transform.position);

		Start(skipSplash: true);
		PointButton(0);
		Do("click", "wait 1.2");
		Assert.True(GlobalScript.inputEnabled && GameScript.startTime);
	}

	[Fact]
	public void ControlsScreenShowsThePictureAndEscapeReturns()
	{
		// Button 1 opens the controls picture in place of the title, and Escape brings the title
		// back.
		Start();
		PointButton(1);
		Do("click", "wait 1.5");
		Assert.True(Drawn("ControlsTexture") && !Drawn("title"));
		Do("key Escape", "wait 3.5");
		Assert.True(Drawn("title") && Drawn("controlsButton"));
	}

	[Fact]
	public void CreditsScreenShowsTheCreditsAndSpaceReturns()
	{
		// Button 2 draws the credits text, and Space brings the title back.
		Start();
		PointButton(2);
		Do("click", "wait 1.5");
		Assert.Contains(Engine.drawn, d => d.text != null && d.text.Contains("Quality Assurance Tester"));
		Do("key Space", "wait 3.5");
		Assert.True(Drawn("title") && Drawn("creditsButton"));
	}

	[Fact]
	public void CollectiveScreenShowsItsTextAndAClickReturns()
	{
		// Button 3 draws the collective text, and a click brings the title back.
		Start();
		PointButton(3);
		Do("click", "wait 1.5");
		Assert.Contains(Engine.drawn, d => d.text != null && d.text.Contains("contemporary art exhibitions"));
		Do("click", "wait 3.5");
		Assert.True(Drawn("title") && Drawn("collectiveButton"));
	}

	[Fact]
	public void WrongInputDuringAStoryStepPlaysTheErrorAndWaits()
	{
		// Space at the rotate step and a click on empty space at the switch-view step both sound
		// the error. The story then stays on that step, with the manufactured planet still in
		// front.
		Start();
		Do("key Space", "wait 1.5", "key Space", "wait 3.5", "key Space");
		Assert.Contains("errorSound", Heard);
		Do("key LeftArrow 1.5", "wait 0.5");
		Do("mouse 100 900", "click");
		Assert.Contains("errorSound", Heard);
		Do("wait 3");
		Assert.True(Manufactured.m_inFront && Drawn("Click the planet in the back to switch views"));
	}
}
