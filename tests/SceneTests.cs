/*
 * Jobs 23 to 28: the comets, clocks and spinners, the skeleton, the camera, the small-planet pair
 * and the draggable object.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class SceneTests
{
	/// <summary>
	/// Angle in degrees between two rotations. The absolute quaternion dot product, capped at 1
	/// against rounding, gives half the angle through acos. For example, equal rotations give dot 1
	/// and 0 degrees; a quarter turn gives about 0.707 and 90 degrees. Taking the absolute value
	/// treats q and -q as the same rotation.
	/// </summary>
	static float Turn(Quaternion a, Quaternion b)
	{
		float dot = Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w);
		return (float)(2 * Math.Acos(Math.Min(1, dot)) * 180 / Math.PI);
	}

	/// <summary>
	/// Steps 930 frames and expects a comet to leave its start point at z 111. After that, a comet
	/// is expected back at its start point.
	/// </summary>
	[Fact]
	public void CometsAreLaunchedAcrossAndParkedBack()
	{
		Start();
		CometMove[] comets = GameObject.Find("CometSystem").GetComponentsInChildren<CometMove>();
		bool flew = false, parked = false;
		for (int frame = 0; frame < 31 * 30; frame++)
		{
			Do("wait 0");
			foreach (CometMove comet in comets)
			{
				bool atStart = comet.transform.position == new Vector3(comet.startX, comet.startY, 111);
				flew |= !atStart;
				parked |= flew && atStart;
			}
		}
		Assert.True(flew && parked);
	}

	[Fact]
	public void ClocksAndSpinnersTurn()
	{
		Start();
		SunTimer sunTimer = GameObject.Find("SunTimer").GetComponent<SunTimer>();
		// The minute hand should sit at its y position plus six degrees per current second. A
		// tolerance of 6.5 degrees lets the check pass if the second ticks over while it runs.
		Quaternion expected = Quaternion.Euler(0, sunTimer.transformMinutes.position.y + DateTime.Now.Second * 6, 0);
		Assert.InRange(Turn(expected, sunTimer.transformMinutes.localRotation), 0, 6.5f);

		string[] names = { "Sun", "Spinner", "ConstantSpinner", "SporeSpinner" };
		Quaternion[] before = names.Select(n => GameObject.Find(n).transform.rotation).ToArray();
		Do("wait 1");
		float[] turned = names.Select((n, i) => Turn(before[i], GameObject.Find(n).transform.rotation)).ToArray();
		// After one second, the sun, spinner, constant spinner and spore spinner should have
		// turned 15, 30, 90 and 60 degrees, rounded to whole degrees.
		Assert.Equal(new float[] { 15, 30, 90, 60 }, turned.Select(t => (float)Math.Round(t)));
	}

	[Fact]
	public void SkeletonJointsFollowTheTrackedBonesInTheMask()
	{
		Start();
		// With every bone tracked, joint 3 moves the head. Once the mask is narrowed to the left
		// arm, joint 3 leaves the head alone while joint 5 moves the left elbow.
		Do("joint 3 1 2 3");
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Head").transform.localPosition);

		GameObject.Find("Skeleton").GetComponent<KinectPointController>().Mask = KinectPointController.BoneMask.Left_Arm;
		Do("joint 3 4 4 4", "joint 5 7 8 9");
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("Head").transform.localPosition);
		Assert.Equal(new Vector3(7, 8, 9), GameObject.Find("Elbow_Left").transform.localPosition);
	}

	[Fact]
	public void CameraKeepsSixteenByNineAndTurnsToATargetAndBack()
	{
		// At 1440 wide the view letterboxes to 75% height with 12.5% above and below. At 2560 wide
		// it pillarboxes to 75% width with 12.5% at each side. The width is set back to 1920
		// before the turning part.
		Screen.width = 1440;
		Start();
		Rect letterbox = Camera.main.rect;
		Screen.width = 2560;
		Start();
		Rect pillarbox = Camera.main.rect;
		Screen.width = 1920;
		Start();
		Assert.Equal(new[] { 0.75f, 0.125f }, new[] { letterbox.height, letterbox.y });
		Assert.Equal(new[] { 0.75f, 0.125f }, new[] { pillarbox.width, pillarbox.x });

		Camera camera = Camera.main;
		Quaternion start = camera.transform.rotation;
		InteractiveObject target = On(Manufactured, "Industrial");
		// The aim point is half a unit right and half a unit up from the target's origin, measured
		// along the target's own axes.
		Vector3 aim = target.transform.position + target.transform.right * 0.5f + target.transform.up * 0.5f;
		CameraScript.instance.StartCoroutine(CameraScript.instance.SetCameraTarget(target));
		Do("wait 1.1");
		Assert.True(Vector3.Angle(camera.transform.forward, aim - camera.transform.position) < 0.5f);
		Assert.NotEqual(60, camera.fieldOfView);
		// Calling SetCameraTarget again with the same target is expected to return the start
		// rotation and a 60 degree field of view.
		CameraScript.instance.StartCoroutine(CameraScript.instance.SetCameraTarget(target));
		Do("wait 1.1");
		Assert.True(Turn(start, camera.transform.rotation) < 0.1f);
		Assert.Equal(60, camera.fieldOfView, 3);
	}

	[Fact]
	public void SmallPlanetsSpinTurnWhenDraggedAndSwapOnADoubleClick()
	{
		// The big natural planet and the small manufactured one start inactive. The small planet
		// turns 5 degrees a second and turns further when dragged 40 pixels. A double click swaps
		// which planets are active, and a second double click swaps them back.
		Start();
		Planet pair = GameObject.Find("NaturalPlanetSmall").GetComponent<Planet>();
		GameObject naturalBig = pair.naturalPlanet, manufacturedBig = pair.manufacturedPlanet;
		GameObject naturalSmall = pair.naturalPlanetSmall, manufacturedSmall = pair.manufacturedPlanetSmall;
		Assert.False(naturalBig.active || manufacturedSmall.active);
		Assert.False(naturalBig.transform.GetChild(0).renderer.enabled);

		Quaternion before = naturalSmall.transform.rotation;
		Do("wait 1");
		Assert.Equal(5, Turn(before, naturalSmall.transform.rotation), 1);

		Point(naturalSmall.transform);
		before = naturalSmall.transform.rotation;
		Vector3 mouse = Input.mousePosition;
		Do(FormattableString.Invariant($"drag {mouse.x + 40} {mouse.y} 0.3"));
		Assert.True(Turn(before, naturalSmall.transform.rotation) > 10);

		Do("wait 0.5", Aim(naturalSmall.transform), "click", "click", "wait 0.5");
		Assert.True(naturalBig.active && manufacturedSmall.active);
		Assert.False(manufacturedBig.active || naturalSmall.active);

		Do(Aim(manufacturedSmall.transform), "click", "click", "wait 0.5");
		Assert.True(manufacturedBig.active && naturalSmall.active);
		Assert.False(naturalBig.active || manufacturedSmall.active);
	}

	/// <summary>
	/// Dragging 100 pixels right and 50 up should move the object's screen position by the same
	/// amounts, to one decimal place.
	/// </summary>
	[Fact]
	public void DraggedObjectFollowsTheMouse()
	{
		Start();
		GameObject drag = GameObject.Find("DragObject");
		Vector3 before = drag.transform.position;
		Do("point DragObject");
		Vector3 mouse = Input.mousePosition;
		Do(FormattableString.Invariant($"drag {mouse.x + 100} {mouse.y + 50}"));
		Vector3 moved = Camera.main.WorldToScreenPoint(drag.transform.position) - Camera.main.WorldToScreenPoint(before);
		Assert.Equal(100, moved.x, 1);
		Assert.Equal(50, moved.y, 1);
	}
}
