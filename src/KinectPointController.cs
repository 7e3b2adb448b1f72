/*
 * Each frame, when sw.pollSkeleton() reports success, this copies one player's tracked joint
 * positions into the local positions of the inspector-assigned joint objects. Only joints whose
 * bit is set in Mask are moved. Start packs the joint objects into _bones in the same order as the
 * BoneMask bits, so array index i, bit i and the second index of sw.bonePos all name the same
 * joint.
 */
using UnityEngine;

public class KinectPointController : MonoBehaviour {
	public SkeletonWrapper sw;

	//for assigning values in the inspector
 	public GameObject Hip_Center;
 	public GameObject Spine;
 	public GameObject Shoulder_Center;
 	public GameObject Head;
 	
 	public GameObject Shoulder_Left;
 	public GameObject Elbow_Left;
 	public GameObject Wrist_Left;
 	public GameObject Hand_Left;
 	
 	public GameObject Shoulder_Right;
 	public GameObject Elbow_Right;
 	public GameObject Wrist_Right;
 	public GameObject Hand_Right;
 	
 	public GameObject Hip_Left;
 	public GameObject Knee_Left;
 	public GameObject Ankle_Left;
 	public GameObject Foot_Left;
 	
 	public GameObject Hip_Right;
 	public GameObject Knee_Right;
 	public GameObject Ankle_Right;
 	public GameObject Foot_Right;
 	//end inspector values
 	
	public enum BoneMask {
		None         = 0,
     	Hip_Center   = (1 << 0),
     	Spine        = (1 << 1),
     	Shoulder_Center   = (1 << 2),
     	Head  		 = (1 << 3),
     	Shoulder_Left  = (1 << 4),
     	Elbow_Left   = (1 << 5),
     	Wrist_Left   = (1 << 6),
     	Hand_Left    = (1 << 7),
     	Shoulder_Right = (1 << 8),
     	Elbow_Right  = (1 << 9),
     	Wrist_Right  = (1 << 10),
     	Hand_Right   = (1 << 11),
     	Hip_Left   = (1 << 12),
     	Knee_Left    = (1 << 13),
     	Ankle_Left   = (1 << 14),
     	Foot_Left    = (1 << 15),
     	Hip_Right    = (1 << 16),
     	Knee_Right   = (1 << 17),
     	Ankle_Right   = (1 << 18),
     	Foot_Right    = (1 << 19),
		/// <summary>
		/// All sets bits 0 to 19, one per joint. The group values below also set bit 20, which
		/// Update never reads because it only tests bits 0 to 19; for example, Left_Arm moves only
		/// indices 4 to 7.
		/// </summary>
		All			 = (1 << 20) -1,
		Torso		 = (1 << 20) | Hip_Center | Spine | Shoulder_Center | Head,
     	Left_Arm	 = (1 << 20) | Shoulder_Left | Elbow_Left | Wrist_Left | Hand_Left,
		Right_Arm	 = (1 << 20) | Shoulder_Right | Elbow_Right | Wrist_Right | Hand_Right,
		Left_Leg		 = (1 << 20) | Hip_Left | Ankle_Left | Knee_Left | Foot_Left,
		Right_Leg		 = (1 << 20) | Hip_Right | Ankle_Right | Knee_Right | Foot_Right,
		R_Arm_Chest	 = Right_Arm | Spine,
     	/// <summary>
     	/// Subtraction works here because both foot bits are set in All, so this clears bits 15 and
     	/// 19 and leaves the other eighteen.
     	/// </summary>
     	No_Feet	 = All - Foot_Right - Foot_Left
     }
	
	// Bones we're gonna move around
	private GameObject[] _bones;
	
	public BoneMask Mask = BoneMask.All;
	/// <summary>
	/// First index into sw.bonePos; the joint index is the second.
	/// </summary>
	public int player = 0;
    // Use this for initialization
    void Start () {
    	//assign the bone variables to our array
    	_bones = new GameObject[] {Hip_Center,
									Spine,
									Shoulder_Center,
									Head,
									
									Shoulder_Left,
									Elbow_Left,
									Wrist_Left,
									Hand_Left,
			 						
			 						Shoulder_Right,
			 						Elbow_Right,
			 						Wrist_Right,
			 						Hand_Right,
			 						
			 						Hip_Left,
			 						Knee_Left,
			 						Ankle_Left,
			 						Foot_Left,
			 						
			 						Hip_Right,
			 						Knee_Right,
			 						Ankle_Right,
			 						Foot_Right
		 						};	
    }
	
	void Update() {
		if (sw.pollSkeleton()) {
			for (int i = 0; i < 20; ++i) {
				// Tests bit i of Mask. With Mask = Left_Arm and i = 5, the shifted value ends in
				// 1, so Elbow_Left is moved; every object whose bit is set must be assigned.
				if ((((int)Mask >> i) & 1) > 0) {
						_bones[i].transform.localPosition = sw.bonePos[player, i];
				}
			}
			
		}
	}
}
