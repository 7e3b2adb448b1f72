/*
 * What an InteractiveObject is made of: Natural objects and Manufactured buildings, and the NatMan
 * buildings that a transform makes of one of each. PlanetScript weighs each kind differently.
 */
public enum ObjectType
{
	Natural,
	Manufactured,
	NatMan
}
