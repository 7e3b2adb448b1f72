/*
 * Jobs 7 to 22: play, from turning and switching the planets to the endings, the debug mode and
 * the installation version.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Plays the game through Play's helpers, one scenario per test, and checks the outcome on the
/// game's static fields, the boxes and textures drawn in the last frame, the clips heard during the
/// last Do, and object positions. Every test begins with Start, which puts the game's static fields
/// back at their first values, so no test depends on another. Most tests then call ToPlay to pass
/// the title and story. Timing matters throughout: each "wait" advances the game, and several
/// asserts fall inside an effect on purpose, between its start and end.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// Signed difference from before to after, in degrees, in the range -180 to 180, so a turn
	/// across 0 does not read as nearly a full turn. For example, before 350 and after 10 gives
	/// -340, then 200 after adding 540 and taking % 360, then 20. The 540 keeps the left side of %
	/// positive, since C# % keeps the sign of the dividend.
	/// </summary>
	static float Turned(float before, float after)
	{
		return ((after - before) % 360 + 540) % 360 - 180;
	}

	[Fact]
	public void ArrowsAndTheAxisTurnTheFrontPlanetWithItsSounds()
	{
		Start();
		ToPlay();
		float z = Manufactured.transform.eulerAngles.z;
		// Holding the left arrow for one second must turn the front planet by 40 to 50 degrees.
		Do("key LeftArrow 1");
		Assert.InRange(Turned(z, Manufactured.transform.eulerAngles.z), 40, 50);
		// The sustain clip is heard exactly once during the hold, not once per frame.
		Assert.Single(Heard, "planetRotateSustain");
		Assert.Contains(GameObject.Find("SoundScript").GetComponentsInChildren<AudioSource>(), a => a.isPlaying);
		Do("wait 0.1");
		Assert.Contains("planetRotateStop", Heard);
		// After the key is released, the stop clip plays and every source under SoundScript has
		// been stopped.
		Assert.DoesNotContain(GameObject.Find("SoundScript").GetComponentsInChildren<AudioSource>(), a => a.isPlaying);

		z = Manufactured.transform.eulerAngles.z;
		// The axis at -1 for one second turns the planet the other way, by 55 to 65 degrees.
		Do("axis HorizontalTwoWin -1 1");
		Assert.InRange(Turned(z, Manufactured.transform.eulerAngles.z), -65, -55);

		Vector3 centre = Manufactured.transform.position;
		PointAt(centre + Vector3.right);
		Do("click");
		z = Manufactured.transform.eulerAngles.z;
		// The drag sweeps the cursor through 90 degrees on a circle of radius 20, in 19 steps,
		// each its own Do, so the game sees every step.
		for (int angle = 0; angle <= 90; angle += 5)
			PointAt(centre + Quaternion.Euler(0, 0, angle) * Vector3.right * 20);
		// The planet turns only 29 to 35 degrees for the cursor's 90-degree sweep.
		Assert.InRange(Turned(z, Manufactured.transform.eulerAngles.z), 29, 35);
	}

	[Fact]
	public void SwitchingMovesThePlanetsBlursHintsAndFollowsTheFrontPlanet()
	{
		Start();
		ToPlay();
		AudioSource manufacturedAmbience = GameObject.Find("ManufacturedAmbience").audio;
		// One second into the 4.5-second switch, the motion blur, the stopped timer and a hint
		// from the instruction list must all be showing.
		Do("key Tab", "wait 1");
		Assert.True(CameraScript.instance.motionBlur.enabled);
		Assert.False(GameScript.startTime);
		Assert.Contains(Engine.drawn, d => InterfaceScript.instance.instructionList.Contains(d.text));
		Do("wait 3.5");
		Assert.True(Natural.m_inFront && GameScript.startTime);
		Assert.False(CameraScript.instance.motionBlur.enabled);
		Assert.DoesNotContain(Engine.drawn, d => InterfaceScript.instance.instructionList.Contains(d.text));
		// Once the switch ends, the front planet is exactly on the front marker.
		Assert.Equal(InterfaceScript.planetFrontPos.position, Natural.transform.position);
		// With the natural planet in front, the manufactured ambience drops to 0.2; it returns to
		// 1 once the manufactured planet is back in front.
		Assert.Equal(0.2f, manufacturedAmbience.volume);
		Assert.True(Natural.GetComponentsInChildren<PlanetVFX>().All(v => v.renderer.enabled));

		Do("point ManufacturedCore", "click", "wait 4.5");
		Assert.True(Manufactured.m_inFront);
		Assert.Equal(1f, manufacturedAmbience.volume);
		Assert.True(Natural.GetComponentsInChildren<PlanetVFX>().All(v => !v.renderer.enabled));
	}

	[Fact]
	public void HoveringShowsObjectsPlanetsCoresAndTheMoon()
	{
		Start();
		ToPlay();
		InteractiveObject industrial = On(Manufactured, "Industrial");
		Point(industrial);
		Assert.True(Drawn("Industrial") && Drawn("About the Industrial") && Drawn("Click to pick up the Industrial") && Drawn("IndustrialPhoto"));
		// This world point is off every object, so the hover state must clear.
		PointAt(new Vector3(-60, 60, 0));
		Assert.False(industrial.m_hovered);
		Do("point ManufacturedCore");
		Assert.True(Drawn("Manufactured Core") && Drawn("Condition: Very Bad\n") && Drawn("coreTexture"));
		Do("point NaturalCore");
		Assert.True(Drawn("Condition: Very Good\n") && Drawn("Click to go to the Natural Planet"));
		PointAt(Manufactured.transform.position + Vector3.right);
		Assert.True(Drawn("Manufactured Planet") && Drawn("Use the left and right arrows to rotate the planet") && Drawn("photoBad"));
		Do("point Moon");
		Assert.True(Drawn("Manufactured Moon") && Drawn("moonTextureBad"));
	}

	[Fact]
	public void CarriedObjectFollowsTheCursorAndGoesBackToAFreeSpot()
	{
		Start();
		ToPlay();
		SwitchPlanets();
		InteractiveObject frog = On(Natural, "Frog");
		// The 0.4-second wait lets the pickup sound, the pickup animation and the free-spot
		// effects start.
		Do(Aim(frog), "click", "wait 0.4");
		Assert.Contains("frogGrab", Heard);
		Assert.Equal("PickedUp", frog.renderObj.animation.playingClip);
		Assert.Contains(Natural.availablePositions, p => !p.occupied && p.planetPosVFX.isPlaying);
		Mouse(900, 400);
		Do("wait 0.3");
		Vector3 cursor = Camera.main.ScreenToWorldPoint(new Vector3(900, 400, 0));
		// The carried frog's x matches the cursor's world x after rounding both to whole units.
		Assert.Equal(cursor.x, frog.renderObj.transform.position.x, 0);

		PointAt(Natural.transform.position);
		Do("click", "wait 1");
		Assert.Contains("objectDrop", Heard);
		Assert.Equal(Natural, frog.m_planet);
		// Dropping on its own planet returns the frog to a free spot, which is then marked
		// occupied, within 0.01 units.
		Assert.Contains(Natural.availablePositions, p => p.occupied && Vector3.Distance(p.position, frog.transform.position) < 0.01f);
	}

	[Fact]
	public void ObjectMovedToTheBackPlanetChangesHealthAndCounters()
	{
		Start();
		ToPlay();
		InteractiveObject industrial = On(Manufactured, "Industrial");
		Do(Aim(industrial), "click", "wait 0.3", "point NaturalPlanet", "wait 0.2");
		Assert.True(Drawn("Click to bring this object on the Natural Planet"));
		Do("click", "wait 1");
		Assert.Equal(Natural, industrial.m_planet);
		Assert.Equal(Natural.transform, industrial.transform.parent);
		Assert.Equal(-21, Manufactured.m_hemisphere);
		Assert.Equal(34, Natural.m_hemisphere);
		Assert.Equal(1, GlobalScript.numberofBuildingsonNatuPlanet);
		Assert.Contains("coreRingManGood", Heard);
		Assert.NotNull(Clone("CoreRingManufacturedGood"));
	}

	[Fact]
	public void NaturalObjectDroppedOnABuildingTransformsIt()
	{
		InteractiveObject frog = FrogOnTheManufacturedPlanet();
		InteractiveObject industrial = On(Manufactured, "Industrial");
		Point(frog);
		Do("click");
		// Holding a natural object marks every one of the 8 buildings with an Attention clone. The
		// marker is found either by path or among the building's direct children.
		Assert.Equal(8, On(Manufactured, ObjectType.Manufactured).Count(b => GameObject.Find(b.name + "/Attention(Clone)") != null || b.transform.Cast<Transform>().Any(c => c.name == "Attention(Clone)")));
		// 2.1 seconds after the drop, the transformation is still under way: input is off, the
		// combined object's name and info are drawn, and the grey effect is at 0.7.
		Do(Aim(industrial), "wait 0.2", "click", "wait 2.1");
		Assert.False(GlobalScript.inputEnabled);
		Assert.True(Drawn("IndustrialFrog") && Drawn("About the IndustrialFrog"));
		Assert.Equal(0.7f, CameraScript.instance.greyScale.effectAmount, 3);
		Assert.NotNull(Clone("TransformationCompleteVFX"));
		// By 4.6 seconds the transformation is over: the cheer has played, input is back and both
		// source objects are inactive. The effect clone is gone after another 2.5 seconds.
		Do("wait 2.5");
		Assert.Contains("residentCheer", Heard);
		Assert.True(GlobalScript.inputEnabled);
		Assert.False(frog.gameObject.active || industrial.gameObject.active);
		InteractiveObject combined = On(Manufactured, "IndustrialFrog(Clone)");
		Assert.Equal(ObjectType.NatMan, combined.m_type);
		Assert.Equal(1, GlobalScript.numberOfBuildingsTransformed);
		Do("wait 2.5");
		Assert.Null(Clone("TransformationCompleteVFX"));
	}

	[Fact]
	public void HealthSetsThePlanetLookTheSceneryAndTheCore()
	{
		Start();
		ToPlay();
		Assert.Equal("textureBad", Manufactured.renderer.sharedMaterial.name);
		Assert.Equal(PlanetScript.PlanetCondition.Bad2, Manufactured.m_planetCondition);
		Assert.Equal("textureGood", Natural.renderer.sharedMaterial.name);
		foreach (string name in new[] { "Industrial", "ResidentialRaised", "ResidentialRock" })
			Carry(On(Manufactured, name));
		Do("wait 2");
		Assert.Equal(-15, Manufactured.m_hemisphere);
		Assert.Equal("textureSortaBad", Manufactured.renderer.sharedMaterial.name);
		Assert.Equal(PlanetScript.PlanetCondition.Bad, Manufactured.m_planetCondition);
		Assert.Equal("textureMostlyGood", Natural.renderer.sharedMaterial.name);
		Assert.Equal("textureSortaBad", GameObject.Find("ManufacturedScenery").renderer.sharedMaterial.name);
		// The core's size follows the planet's health; 17/64 is compared to 3 decimals.
		Assert.Equal(17f / 64, Manufactured.updatingCore.transform.localScale.x, 3);
	}

	[Fact]
	public void InhabitantsAdviseAndCheer()
	{
		Start();
		ToPlay();
		InteractiveObject resident = On(Manufactured, "Resident");
		Point(resident);
		Assert.True(Drawn("It'd be nice to see one of the Natural Objects from the Natural Planet"));
		Carry(On(Manufactured, "Industrial"));
		Assert.Contains("residentCheer", Heard);
		Assert.Equal("ResidentCelebrate", resident.renderObj.animation.playingClip);
		Point(resident);
		Assert.True(Drawn("Theres one Building missing... Where did it go?"));
		Do("wait 2");
		Assert.Equal("ResidentIdle", resident.renderObj.animation.playingClip);
	}

	[Fact]
	public void MoonOrbitsFollowsTheOutcomeAndSmokesWhenClicked()
	{
		Start();
		ToPlay();
		GameObject moon = GameObject.Find("Moon");
		Vector3 pivot = GameObject.Find("MoonPivot").transform.position, before = moon.transform.position;
		Do("wait 1");
		// Over one second, the moon stays 12 units from its pivot and sweeps 19 to 21 degrees
		// around it.
		Assert.Equal(12, Vector3.Distance(pivot, moon.transform.position), 2);
		Assert.InRange(Vector3.Angle(before - pivot, moon.transform.position - pivot), 19, 21);
		Assert.Equal("textureBad", moon.renderer.sharedMaterial.name);
		Do("point Moon", "click");
		Assert.Contains("moonAction", Heard);
		Assert.NotNull(Clone("MoonSmoke"));
	}

	[Fact]
	public void TimerCountsDownTicksWarnsAndCanBeSkippedOnce()
	{
		Start();
		ToPlay();
		float timer = GameScript.timer;
		Do("wait 2");
		Assert.Equal(timer - 2, GameScript.timer, 1);
		Assert.Contains("clockTick", Heard);
		ClockAnimator clock = GameObject.Find("Clock").GetComponent<ClockAnimator>();
		// The seconds hand sits at -6 degrees per whole second elapsed since 360. For example, a
		// timer of 357.9 gives Floor(2.1) = 2, so -12 degrees, which matches a z of 348.
		Assert.Equal(-6 * Mathf.Floor(360 - GameScript.timer), clock.seconds.localRotation.eulerAngles.z - 360, 1);

		// The first skip drops the timer to 11 and plays gameSkip. A second skip 0.5 seconds later
		// is ignored.
		Do("key LeftControl+LeftAlt");
		Assert.Equal(11, GameScript.timer, 1);
		Assert.Contains("gameSkip", Heard);
		Assert.Equal(-34.9f, clock.minutes.localRotation.eulerAngles.z - 360, 1);
		Do("wait 0.5", "key LeftControl+LeftAlt");
		Assert.DoesNotContain("gameSkip", Heard);
		// 1.1 seconds after the skip to 11, the timer is at about 9.9, just past ten seconds left,
		// so the ten-second warning plays.
		Do("wait 0.6");
		Assert.Contains("tenSecondsRemain", Heard);
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Start();
		ToPlay();
		Do("key Escape", "wait 2.2");
		float timer = GameScript.timer;
		Assert.True(Drawn("Hit Escape to Unpause") && Drawn("ControlsTexture"));
		Assert.True(PlanetScript.planetsHidden);
		// While paused, the timer does not move.
		Do("wait 1");
		Assert.Equal(timer, GameScript.timer);
		Do("key Escape", "wait 2.5");
		Assert.True(GameScript.startTime && GlobalScript.inputEnabled);
		Assert.Equal(InterfaceScript.planetFrontPos.position, Manufactured.transform.position);
		Assert.False(Drawn("Hit Escape to Unpause"));
	}

	[Fact]
	public void HeldRestartKeysGoBackToTheTitle()
	{
		Start();
		ToPlay();
		PlanetScript before = Manufactured;
		Do("key B+I+O+End 0.2");
		Assert.Contains("fadeOutUI", Heard);
		Do("wait 2");
		// The old planet script compares equal to null, so the restart destroyed it, and a
		// different planet takes its place.
		Assert.True(before == null);
		Assert.NotEqual(before, Manufactured);
		Assert.True(Drawn("title") && Drawn("playButton"));
		Assert.False(GlobalScript.inputEnabled);
	}

	[Fact]
	public void BalancedPlanetsAreCelebratedLostAndRegained()
	{
		Start();
		ToPlay();
		SwitchPlanets();
		// Eight natural objects are carried to the manufactured planet, then each is dropped on
		// its own building. The Transform helper waits 5 seconds for each.
		InteractiveObject[] naturals = On(Natural, ObjectType.Natural).Take(8).ToArray();
		foreach (InteractiveObject natural in naturals)
			Carry(natural);
		SwitchPlanets();
		InteractiveObject[] buildings = On(Manufactured, ObjectType.Manufactured);
		// Kept to check later that the celebration moves a clone and leaves the prefab where it
		// was.
		Vector3 prefabPosition = PrefabLoaderScript.instance.bioHarmoniousFront.transform.position;
		for (int i = 0; i < 8; i++)
			Transform(naturals[i], buildings[i]);

		Assert.Equal(GameScript.GameEnd.Good, GameScript.gameEnd);
		Assert.False(GameScript.startTime);
		Assert.Contains(Engine.drawn, d => d.text != null && d.text.StartsWith("You have achieved"));
		GameObject front = Clone("BioHarmoniousFrontPlanet");
		// The celebration clone sits 35 units lower in z than the manufactured planet, at scale 5.
		Assert.Equal(Manufactured.transform.position.z - 35, front.transform.position.z, 2);
		Assert.Equal(Vector3.one * 5, front.transform.localScale);
		Assert.Equal(prefabPosition, PrefabLoaderScript.instance.bioHarmoniousFront.transform.position);
		Assert.Equal(Vector3.one, PrefabLoaderScript.instance.bioHarmoniousBack.transform.localScale);
		Assert.Equal("ResidentCelebrate", On(Manufactured, "Resident").renderObj.animation.playingClip);

		Do("key Space");
		Assert.True(GameScript.startTime && GlobalScript.inputEnabled);
		Do("wait 0.1");
		Assert.Null(Clone("BioHarmoniousFrontPlanet"));
		// Carrying a combined object off the manufactured planet loses the balance. Carrying one
		// off the natural planet afterwards plays the balance clip again.
		Carry(On(Manufactured, ObjectType.NatMan)[0]);
		Assert.Contains("antiBioHarmoniousGet", Heard);
		SwitchPlanets();
		Carry(On(Natural, ObjectType.NatMan)[0]);
		Assert.Contains("bioHarmoniousGet", Heard);
	}

	[Fact]
	public void TimeRunningOutShowsTheEndingAndRestarts()
	{
		Start();
		ToPlay();
		// After skipping to 11 seconds, 11.2 seconds of waiting lets the timer run out.
		Do("key LeftControl+LeftAlt", "wait 11.2");
		Assert.Contains("stingerBadManu", Heard);
		Assert.True(Drawn("Ending: A Manufactured Disproportion") && Drawn("endingManBadPage1"));
		Assert.False(GameObject.Find("NatuMusic").audio.isPlaying || GameObject.Find("ManuMusic").audio.isPlaying);
		Do("key Space", "wait 2.5");
		Assert.Contains("endBadSong", Heard);
		Assert.True(Drawn("endingManBadPage2"));
		Do("key Space", "wait 5");
		Assert.True(Drawn("title") && !TitleGUI.currentlyInEnd);
	}

	[Fact]
	public void DebugModeShowsHealthAndReplaysEffects()
	{
		Start(debug: true);
		ToPlay();
		// At the start, debug mode draws the health and the counters as text.
		Assert.True(Drawn("N: 40") && Drawn("M: -24") && Drawn("NONatu: 20") && Drawn("#trans: 0"));
		Do("key F1");
		Assert.Contains("bioHarmoniousGet", Heard);
		Assert.NotNull(Clone("BioHarmoniousBackPlanet"));
		Do("key F2");
		Assert.Contains("antiBioHarmoniousGet", Heard);
		Assert.NotNull(Clone("LossFrontPlanet"));
		Do("key F5");
		Assert.Contains("fireworks", Heard);
		Assert.Contains("celebrate", Heard);
	}

	[Fact]
	public void InstallationVersionNamesTheGamepadButtons()
	{
		Start(installation: true);
		Assert.True(Drawn("title360"));
		// Points at the first button's centre: 0.13 of the screen width, and 0.17 of the height up
		// from the bottom.
		PointButton(0);
		Assert.True(DrawnStarting("Press (A) Button to play"));
		Do("button SSController", "wait 1.5");
		Assert.True(Drawn("Press (A) Button to continue\n\nPress Start at any time \nto skip the tutorial"));
		Do("button SSController", "wait 2", "button AButton", "wait 2.5");
		Assert.True(GlobalScript.inputEnabled);
		Do("point NaturalCore");
		Assert.True(Drawn("Press (A) to go to the Natural Planet"));
		Point(On(Manufactured, "Industrial"));
		Assert.True(Drawn("Press (A) to pick up the Industrial"));
		// Pressing both shoulder buttons together skips to 11 seconds, as the keyboard chord does.
		Do("button LButton+RButton");
		Assert.Equal(11, GameScript.timer, 1);
	}
}
