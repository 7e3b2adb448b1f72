/*
 * Keeps the game's clock and works out its outcome. While startTime is set, timer counts down from
 * timerStart (six minutes); the ten-seconds warning plays once, and when the countdown reaches 0
 * the ending for the current gameEnd starts, once. gameEnd is worked out every frame from the two
 * planets' health.
 */
using UnityEngine;

public class GameScript : MonoBehaviour
{
	public enum GameEnd { Good, ok, neutral, badBoth, badNat, badMan, manuOver }

	public static bool startTime;
	public static bool timeElapsed;
	public static float timerStart = 360f;
	public static float timer;
	public static GameEnd gameEnd;

	bool m_warned;

	void Start()
	{
		timer = timerStart;
	}

	void Update()
	{
		gameEnd = WorkOutEnding();

		if (startTime && timer > 0)
		{
			timer = Mathf.Max(timer - Time.deltaTime, 0);

			if (timer <= 10 && !m_warned)
			{
				SoundScript.Play(PrefabLoaderScript.instance.tenSecondsRemain);
				m_warned = true;
			}

			if (timer == 0 && !timeElapsed)
			{
				timeElapsed = true;
				StartEnding();
			}
		}
	}

	/// <summary>
	/// Good when both planets' health is 24 or more. Otherwise their conditions decide, Bad and Bad2
	/// counting as bad, Ok as ok, and Good, Good2 and Over as good: both bad is badBoth; the
	/// manufactured planet bad alone is badMan; the natural planet bad alone is badNat beside an ok
	/// manufactured planet and manuOver beside a good one; both ok is neutral; anything else is ok.
	/// </summary>
	static GameEnd WorkOutEnding()
	{
		PlanetScript manufactured = InterfaceScript.manufacturedPlanet;
		PlanetScript natural = InterfaceScript.naturalPlanet;

		if (manufactured.m_hemisphere >= 24 && natural.m_hemisphere >= 24)
			return GameEnd.Good;

		bool manufacturedBad = IsBad(manufactured), naturalBad = IsBad(natural);
		bool manufacturedOk = manufactured.m_planetCondition == PlanetScript.PlanetCondition.Ok;
		bool naturalOk = natural.m_planetCondition == PlanetScript.PlanetCondition.Ok;

		if (manufacturedBad && naturalBad)
			return GameEnd.badBoth;
		if (manufacturedBad)
			return GameEnd.badMan;
		if (naturalBad)
			return manufacturedOk ? GameEnd.badNat : GameEnd.manuOver;
		if (manufacturedOk && naturalOk)
			return GameEnd.neutral;
		return GameEnd.ok;
	}

	static bool IsBad(PlanetScript planet)
	{
		return planet.m_planetCondition == PlanetScript.PlanetCondition.Bad || planet.m_planetCondition == PlanetScript.PlanetCondition.Bad2;
	}

	/// <summary>
	/// Stops play and has TitleGUI run the ending's pages, its song and the restart after them.
	/// </summary>
	void StartEnding()
	{
		TitleGUI.SplashType splash = TitleGUI.SplashType.Good;
		AudioClip stinger = PrefabLoaderScript.instance.stingerGood;

		switch (gameEnd)
		{
			case GameEnd.ok:		splash = TitleGUI.SplashType.Ok;		stinger = PrefabLoaderScript.instance.stingerOK;		break;
			case GameEnd.neutral:	splash = TitleGUI.SplashType.Neutral;	stinger = PrefabLoaderScript.instance.stingerNeutral;	break;
			case GameEnd.badBoth:	splash = TitleGUI.SplashType.Bad;		stinger = PrefabLoaderScript.instance.stingerBothBad;	break;
			case GameEnd.badNat:	splash = TitleGUI.SplashType.BadNat;	stinger = PrefabLoaderScript.instance.stingerBadNat;	break;
			case GameEnd.badMan:	splash = TitleGUI.SplashType.BadMan;	stinger = PrefabLoaderScript.instance.stingerBadManu;	break;
			case GameEnd.manuOver:	splash = TitleGUI.SplashType.ManOver;	stinger = PrefabLoaderScript.instance.stingerOK;		break;
		}

		startTime = false;
		GlobalScript.inputEnabled = false;
		TitleGUI.currentlyInEnd = true;
		SoundScript.Play(stinger);
		TitleGUI.instance.StartCoroutine(TitleGUI.instance.StartSplash(splash));
	}
}
