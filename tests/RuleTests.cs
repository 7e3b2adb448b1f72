/*
 * The rules and branches that the jobs rest on: the outcome and its ending, the clock's warning and
 * ending, health by object kind, the health bands, the condition-sensitive scenery, the transform's
 * pairs, the inhabitants' advice, and the error paths of pausing, carrying and celebrating.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Each test calls Start() before it touches the static fields of GameScript and GlobalScript.
/// Cases set planet health or counters directly rather than playing up to them.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Each row gives the health of the two planets and the outcome, stinger and first ending page
	/// expected for them. For example, 20 and 20 give ok, but 20 and 0 give manuOver. That last row
	/// shares the OK stinger and expects a drawn sentence, not a texture name, as its page.
	/// </summary>
	[Theory]
	[InlineData(24, 24, GameScript.GameEnd.Good, "stingerGood", "endingGoodPage1")]
	[InlineData(20, 20, GameScript.GameEnd.ok, "stingerOK", "endingOkPage1")]
	[InlineData(0, 10, GameScript.GameEnd.neutral, "stingerNeutral", "endingNeutralPage1")]
	[InlineData(-15, 0, GameScript.GameEnd.badBoth, "stingerBothBad", "endingBadPage1")]
	[InlineData(0, 0, GameScript.GameEnd.badNat, "stingerBadNat", "endingNatBadPage1")]
	[InlineData(-24, 40, GameScript.GameEnd.badMan, "stingerBadManu", "endingManBadPage1")]
	[InlineData(20, 0, GameScript.GameEnd.manuOver, "stingerOK", "The Manufactured Planet prospered but ultimately took too much away from the Natural Planet")]
	public void EachOutcomeEndsWithItsStingerAndPages(int manufactured, int natural, GameScript.GameEnd end, string stinger, string page)
	{
		Start();
		ToPlay();
		// With the clock stopped, the two frames only work out the outcome from the health set
		// below. The ending itself comes later, when the clock is restarted.
		GameScript.startTime = false;
		Manufactured.m_hemisphere = manufactured;
		Natural.m_hemisphere = natural;
		Do("wait 0", "wait 0");
		Assert.Equal(end, GameScript.gameEnd);
		// Restarting the clock with 0.02 seconds left makes it run out inside the 0.2 second wait.
		// The stinger and first page for the recorded outcome are then expected.
		GameScript.startTime = true;
		GameScript.timer = 0.02f;
		Do("wait 0.2");
		Assert.Contains(stinger, Heard);
		Assert.True(Drawn(page));
		// Only the Good ending is also expected to set the resident's animation to loop.
		if (end == GameScript.GameEnd.Good)
			Assert.Equal(WrapMode.Loop, On(Manufactured, "Resident").renderObj.animation.wrapMode);
	}

	/// <summary>
	/// The ten-second warning is heard once, even when the timer is pushed back above ten. Once
	/// time has run out, starting the clock again must not sound an ending stinger. The second half
	/// presses B, I, O and End together during play and expects neither the elapsed flag nor the
	/// end screen afterwards.
	/// </summary>
	[Fact]
	public void WarningAndEndingComeOnceAndARestartEndsNothing()
	{
		Start();
		ToPlay();
		// 10.2 seconds falls to about 9.7 during the half-second wait, which crosses the
		// ten-second mark.
		GameScript.timer = 10.2f;
		Do("wait 0.5");
		Assert.Contains("tenSecondsRemain", Heard);
		// A second crossing of the ten-second mark must not raise the warning again.
		GameScript.timer = 10.2f;
		Do("wait 0.5");
		Assert.DoesNotContain("tenSecondsRemain", Heard);
		// 0.1 seconds runs out within the wait, so the clock should be elapsed and the end screen
		// up.
		GameScript.timer = 0.1f;
		Do("wait 0.5");
		Assert.True(GameScript.timeElapsed && TitleGUI.currentlyInEnd);
		// Turning the clock back on after the end must not bring the bad-manufactured stinger.
		GameScript.startTime = true;
		Do("wait 0.5");
		Assert.DoesNotContain("stingerBadManu", Heard);

		Start();
		ToPlay();
		// The four-key chord followed by 2.5 seconds is expected to leave no ending behind.
		Do("key B+I+O+End", "wait 2.5");
		Assert.False(GameScript.timeElapsed || TitleGUI.currentlyInEnd);
		Assert.DoesNotContain("stingerBadManu", Heard);
	}

	/// <summary>
	/// Each row places an object of one kind and tag on one planet. It gives the health change
	/// expected on each planet and the GlobalScript counter expected to rise by one, or null where
	/// none moves. For example, a manufactured industrial object gives -3 on the manufactured
	/// planet but -6 on the natural one, while an inhabitant changes nothing on either.
	/// </summary>
	[Theory]
	[InlineData(true, ObjectType.Natural, "frog", 1, 0, "numberofNatuObjonManuPlanet")]
	[InlineData(false, ObjectType.Natural, "frog", 0, 2, "numberofNatuObjonNatuPlan")]
	[InlineData(true, ObjectType.Manufactured, "industrial", -3, 0, null)]
	[InlineData(true, ObjectType.Manufactured, "inhabitant", 0, 0, null)]
	[InlineData(false, ObjectType.Manufactured, "industrial", 0, -6, "numberofBuildingsonNatuPlanet")]
	[InlineData(false, ObjectType.Manufactured, "inhabitant", 0, 0, null)]
	[InlineData(true, ObjectType.NatMan, "Untagged", 3, 0, "numberOfNatManBuildingsOnManuPlanet")]
	[InlineData(false, ObjectType.NatMan, "Untagged", 0, 1, "numberofBuildingsonNatuPlanet")]
	public void HealthAndCountersFollowEachKindOnEachPlanet(bool onManufactured, ObjectType type, string tag, int manufactured, int natural, string counter)
	{
		Start();
		// The same resident is reused for every row, with only its kind and tag changed, so the
		// rows test the rules for kind and tag.
		InteractiveObject o = On(Manufactured, "Resident");
		o.m_type = type;
		o.tag = tag;
		PlanetScript planet = onManufactured ? Manufactured : Natural;
		// Both healths, the sum of all five counters and the named counter are captured as one
		// tuple, so a single comparison covers all four.
		var before = (Manufactured.m_hemisphere, Natural.m_hemisphere, Counters(), Counter(counter));

		// Calling with true should add the row's deltas and raise the named counter and the sum by
		// exactly one each. That means no other counter is expected to move in total.
		planet.UpdateCurrentHemisphere(o, true, false);
		int counted = counter == null ? 0 : 1;
		Assert.Equal((before.Item1 + manufactured, before.Item2 + natural, before.Item3 + counted, before.Item4 + counted), (Manufactured.m_hemisphere, Natural.m_hemisphere, Counters(), Counter(counter)));
		// Calling again with false must undo every change, bringing all four values back to their
		// starting point.
		planet.UpdateCurrentHemisphere(o, false, false);
		Assert.Equal(before, (Manufactured.m_hemisphere, Natural.m_hemisphere, Counters(), Counter(counter)));
	}

	/// <summary>
	/// Reads a static int field of GlobalScript by name through reflection, so a row can name its
	/// counter as a string. A null name gives 0, so null rows compare 0 with 0.
	/// </summary>
	static int Counter(string name)
	{
		return name == null ? 0 : (int)typeof(GlobalScript).GetField(name).GetValue(null);
	}

	/// <summary>
	/// Sum of the five counters, used to catch a counter that moved when the row did not expect it.
	/// </summary>
	static int Counters()
	{
		return GlobalScript.numberofNatuObjonManuPlanet + GlobalScript.numberofNatuObjonNatuPlan + GlobalScript.numberofBuildingsonNatuPlanet + GlobalScript.numberOfNatManBuildingsOnManuPlanet + GlobalScript.numberOfBuildingsTransformed;
	}

	/// <summary>
	/// Rows sit on both sides of most band edges, so a shift by one point shows up. On the
	/// manufactured planet, -18 is Bad2, -17 to -12 Bad, -11 to 12 Ok, 13 Good and 24 Good2. On the
	/// natural planet the edges lie higher: -16 Bad2, -15 to 7 Bad, 8 to 16 Ok, 17 Good and 24
	/// Good2.
	/// </summary>
	[Theory]
	[InlineData(true, -18, PlanetScript.PlanetCondition.Bad2, "textureBad")]
	[InlineData(true, -17, PlanetScript.PlanetCondition.Bad, "textureSortaBad")]
	[InlineData(true, -12, PlanetScript.PlanetCondition.Bad, "textureSortaBad")]
	[InlineData(true, -11, PlanetScript.PlanetCondition.Ok, "textureOk")]
	[InlineData(true, 12, PlanetScript.PlanetCondition.Ok, "textureOk")]
	[InlineData(true, 13, PlanetScript.PlanetCondition.Good, "textureMostlyGood")]
	[InlineData(true, 24, PlanetScript.PlanetCondition.Good2, "textureGood")]
	[InlineData(false, -16, PlanetScript.PlanetCondition.Bad2, "textureBad")]
	[InlineData(false, -15, PlanetScript.PlanetCondition.Bad, "textureSortaBad")]
	[InlineData(false, 7, PlanetScript.PlanetCondition.Bad, "textureSortaBad")]
	[InlineData(false, 8, PlanetScript.PlanetCondition.Ok, "textureOk")]
	[InlineData(false, 16, PlanetScript.PlanetCondition.Ok, "textureOk")]
	[InlineData(false, 17, PlanetScript.PlanetCondition.Good, "textureMostlyGood")]
	[InlineData(false, 24, PlanetScript.PlanetCondition.Good2, "textureGood")]
	public void HealthBandsSetConditionAndMaterial(bool manufactured, int health, PlanetScript.PlanetCondition condition, string material)
	{
		Start();
		PlanetScript planet = manufactured ? Manufactured : Natural;
		// After one frame, both the condition and the renderer's shared material are expected to
		// follow the value written here.
		planet._hemisphere = health;
		Do("wait 0");
		Assert.Equal(condition, planet.m_planetCondition);
		Assert.Equal(material, planet.renderer.sharedMaterial.name);
	}

	/// <summary>
	/// The natural scenery has its own edges: -16 shows the bad look, -15 sorta-bad, 8 ok, 20
	/// mostly good and 21 good. Its top edge therefore lies between 20 and 21.
	/// </summary>
	[Theory]
	[InlineData(-16, "textureBad")]
	[InlineData(-15, "textureSortaBad")]
	[InlineData(8, "textureOk")]
	[InlineData(20, "textureMostlyGood")]
	[InlineData(21, "textureGood")]
	public void SceneryFollowsItsThresholds(int health, string material)
	{
		Start();
		ConditionSensitiveObject scenery = GameObject.Find("NaturalScenery").GetComponent<ConditionSensitiveObject>();
		Natural._hemisphere = health;
		// CheckConditions is called directly, so the material is read without waiting a frame.
		scenery.CheckConditions();
		Assert.Equal(material, scenery.renderer.sharedMaterial.name);
	}

	/// <summary>
	/// A fresh scenery object with only the bad and sorta-bad materials and no thresholds is
	/// expected to show sorta-bad at health 0.
	/// </summary>
	[Fact]
	public void SceneryWithoutThresholdsShowsItsSecondLook()
	{
		Start();
		ConditionSensitiveObject scenery = GameObject.Find("NaturalScenery").GetComponent<ConditionSensitiveObject>();
		ConditionSensitiveObject plain = new GameObject("PlainScenery").AddComponent<ConditionSensitiveObject>();
		// The new object needs its own renderer, because the assertion reads its shared material.
		plain.gameObject.AddComponent<Renderer>();
		plain.planet = Natural;
		plain.textureBad = scenery.textureBad;
		plain.textureSortaBad = scenery.textureSortaBad;
		Natural._hemisphere = 0;
		plain.CheckConditions();
		Assert.Equal("textureSortaBad", plain.renderer.sharedMaterial.name);
	}

	/// <summary>
	/// With the sorta-bad material cleared, health -10 is expected to fall through to the ok
	/// material.
	/// </summary>
	[Fact]
	public void SceneryWithoutAMaterialTakesTheNextOne()
	{
		Start();
		ConditionSensitiveObject scenery = GameObject.Find("NaturalScenery").GetComponent<ConditionSensitiveObject>();
		scenery.textureSortaBad = null;
		Natural._hemisphere = -10;
		scenery.CheckConditions();
		Assert.Equal("textureOk", scenery.renderer.sharedMaterial.name);
	}

	/// <summary>
	/// Each of the four natural objects is paired with each of the four building kinds. The
	/// combined names put the building part first, drop Vehicle from the orbiter and shorten
	/// TreeSpore to Spore.
	/// </summary>
	[Theory]
	[InlineData("Frog", "Industrial", "IndustrialFrog")]
	[InlineData("Frog", "ResidentialRaised", "ResidentialRaisedFrog")]
	[InlineData("Frog", "ResidentialRock", "ResidentialRockFrog")]
	[InlineData("Frog", "VehicleOrbiter", "OrbiterFrog")]
	[InlineData("Beetle", "Industrial", "IndustrialBeetle")]
	[InlineData("Beetle", "ResidentialRaised", "ResidentialRaisedBeetle")]
	[InlineData("Beetle", "ResidentialRock", "ResidentialRockBeetle")]
	[InlineData("Beetle", "VehicleOrbiter", "OrbiterBeetle")]
	[InlineData("Goat", "Industrial", "IndustrialGoat")]
	[InlineData("Goat", "ResidentialRaised", "ResidentialRaisedGoat")]
	[InlineData("Goat", "ResidentialRock", "ResidentialRockGoat")]
	[InlineData("Goat", "VehicleOrbiter", "OrbiterGoat")]
	[InlineData("TreeSpore", "Industrial", "IndustrialSpore")]
	[InlineData("TreeSpore", "ResidentialRaised", "ResidentialRaisedSpore")]
	[InlineData("TreeSpore", "ResidentialRock", "ResidentialRockSpore")]
	[InlineData("TreeSpore", "VehicleOrbiter", "OrbiterSpore")]
	public void EachPairMakesItsCombinedBuilding(string natural, string building, string combined)
	{
		Start();
		InteractiveObject nature = On(Natural, natural);
		// TransformObject is a coroutine, so it is started on the natural object. The 2.1 second
		// wait gives the combined clone time to appear on the manufactured planet with kind
		// NatMan.
		nature.StartCoroutine(nature.TransformObject(On(Manufactured, building)));
		Do("wait 2.1");
		Assert.Equal(ObjectType.NatMan, On(Manufactured, combined + "(Clone)").m_type);
	}

	[Fact]
	public void NaturalObjectDroppedOnAnInhabitantTransformsNothing()
	{
		// Dropping a frog on an inhabitant counts no transformation and keeps both objects active
		// with input on. The frog should rest on an occupied spot of the manufactured planet,
		// matched by position within 0.01 units.
		InteractiveObject frog = FrogOnTheManufacturedPlanet();
		InteractiveObject resident = On(Manufactured, "Resident");
		Transform(frog, resident);
		Assert.Equal(0, GlobalScript.numberOfBuildingsTransformed);
		Assert.True(frog.gameObject.active && resident.gameObject.active && GlobalScript.inputEnabled);
		Assert.Contains(Manufactured.availablePositions, p => p.occupied && Vector3.Distance(p.position, frog.transform.position) < 0.01f);
	}

	/// <summary>
	/// Each row sets which planet is in front and the five counters, then gives the start of the
	/// scientist's and the resident's advice. One building on the natural planet asks to find it
	/// and two ask to bring them, whatever was transformed. With 8 and 8 transformed, zero, one or
	/// two natural objects on the manufactured planet choose the achieved, find-one or bring-back
	/// message.
	/// </summary>
	[Theory]
	[InlineData(true, 0, 0, 1, 0, 20, "Find the Building on the Natural Planet", "Theres one Building missing")]
	[InlineData(true, 0, 0, 2, 0, 20, "Bring any Buildings on the Natural Planet", "There seems to be missing Buildings")]
	[InlineData(true, 0, 0, 0, 0, 20, "Bring over one Natural Objects", "It'd be nice to see")]
	[InlineData(true, 0, 0, 0, 1, 19, "Find the Natural Object on the Manufactured Planet and use it", "We should use one of those")]
	[InlineData(true, 8, 8, 0, 0, 12, "We achieved", "This place is beautiful")]
	[InlineData(true, 8, 8, 0, 1, 11, "Find the Natural Object on the Manufatured Planet", "There is one Natural Object here")]
	[InlineData(true, 8, 8, 0, 2, 10, "Bring any Natural Objects back", "The extra Natural Objects are nice")]
	[InlineData(true, 1, 0, 1, 0, 20, "Find the Building on the Natural Planet", "Theres one Building missing")]
	[InlineData(true, 1, 0, 2, 0, 20, "Bring any Buildings on the Natural Planet", "There seems to be missing Buildings")]
	[InlineData(false, 0, 0, 1, 0, 20, "Find the Building on the Natural Planet", "Theres a Building on the Natural Planet")]
	[InlineData(false, 0, 0, 2, 0, 20, "Bring any Buildings on the Natural Planet", "These Buildings don't belong")]
	[InlineData(false, 0, 0, 0, 0, 13, "We need to bring one Natural Object", "We should bring some of these")]
	[InlineData(false, 0, 0, 0, 5, 11, "You brought too many", "This place is not looking so well")]
	[InlineData(false, 0, 0, 0, 5, 1, "The Natural Planet is missing one too many", "We should bring the last Natural Object")]
	[InlineData(false, 8, 8, 0, 0, 12, "You have achieved", "This place is beautiful")]
	[InlineData(false, 8, 8, 0, 1, 11, "Find the Natural Object on the Manufatured Planet", "There is one Natural Object here")]
	[InlineData(false, 8, 8, 0, 2, 10, "Bring any Natural Objects back", "The extra Natural Objects are nice")]
	public void InhabitantsAdviseByTheCounters(bool manufacturedInFront, int transformed, int combinedOnManufactured, int buildingsOnNatural, int naturalOnManufactured, int naturalOnNatural, string scientist, string resident)
	{
		Start();
		ToPlay();
		// The two front flags are set opposite, so exactly one planet is in front.
		Manufactured.m_inFront = manufacturedInFront;
		Natural.m_inFront = !manufacturedInFront;
		GlobalScript.numberOfBuildingsTransformed = transformed;
		GlobalScript.numberOfNatManBuildingsOnManuPlanet = combinedOnManufactured;
		GlobalScript.numberofBuildingsonNatuPlanet = buildingsOnNatural;
		GlobalScript.numberofNatuObjonManuPlanet = naturalOnManufactured;
		GlobalScript.numberofNatuObjonNatuPlan = naturalOnNatural;
		// Advice is read after one frame, and only the start of each paragraph is compared.
		Do("wait 0");
		Assert.StartsWith(scientist, On(Natural, "Scientist").instructParagraphInhabitant);
		Assert.StartsWith(resident, On(Manufactured, "Resident").instructParagraphInhabitant);
	}

	/// <summary>
	/// With the timer at exactly 10 seconds, Escape must not pause; the clock keeps running and
	/// input stays on.
	/// </summary>
	[Fact]
	public void PauseIsRefusedInTheLastTenSeconds()
	{
		Start();
		ToPlay();
		GameScript.timer = 10;
		Do("key Escape", "wait 0.5");
		Assert.False(TitleGUI.PauseMode);
		Assert.True(GameScript.startTime && GlobalScript.inputEnabled);
	}

	[Fact]
	public void DropOverNothingReturnsTheObjectToAFreeSpot()
	{
		// The industrial building is picked up, then dropped with a click at a point where the
		// click hits nothing. After a second it should be parented to the manufactured planet
		// again, on an occupied spot, playing its idle clip.
		Start();
		ToPlay();
		InteractiveObject industrial = On(Manufactured, "Industrial");
		Do(Aim(industrial), "click", "wait 0.3");
		PointAt(new Vector3(-60, 60, 0));
		Do("click", "wait 1");
		Assert.Equal(Manufactured.transform, industrial.transform.parent);
		Assert.Contains(Manufactured.availablePositions, p => p.occupied && Vector3.Distance(p.position, industrial.transform.position) < 0.01f);
		Assert.Equal("IndustrialIdle", industrial.renderObj.animation.playingClip);
	}

	[Fact]
	public void CelebrationSkipSetsTheTimerToElevenSeconds()
	{
		// Both planets at 24 stop the clock for the celebration. Holding Left Control and Left Alt
		// should restart it with 11 seconds left, checked to one decimal place.
		Start();
		ToPlay();
		Manufactured.m_hemisphere = 24;
		Natural.m_hemisphere = 24;
		Do("wait 0.1");
		Assert.False(GameScript.startTime);
		Do("key LeftControl+LeftAlt");
		Assert.True(GameScript.startTime);
		Assert.Equal(11, GameScript.timer, 1);
	}
}
