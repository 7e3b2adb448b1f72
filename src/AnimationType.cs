/*
 * How an InteractiveObject is animated, through a sprite animation or a model's Animation; only
 * the type of its animType field, which nothing reads.
 */
public enum AnimationType
{
	Sprite,
	Model
}
