/*
 * Stand-in for the skeleton-tracking device's wrapper. No device is attached: the host feeds
 * skeleton frames with Feed, and pollSkeleton reports each fed frame once, as the device reports
 * each new frame it tracks. bonePos holds two players' twenty joints.
 */
using UnityEngine;

public class SkeletonWrapper : MonoBehaviour
{
	public Vector3[,] bonePos = new Vector3[2, 20];
	bool m_newFrame;

	public bool pollSkeleton()
	{
		bool fresh = m_newFrame;
		m_newFrame = false;
		return fresh;
	}

	/// <summary>One skeleton frame that moves one joint of one player.</summary>
	public void Feed(int player, int joint, Vector3 position)
	{
		bonePos[player, joint] = position;
		m_newFrame = true;
	}
}
