/*
 * Three play directions, reverse, toggle and forward, valued -1, 0 and 1.
 */
namespace AnimationOrTween {
	public enum Direction {
		Reverse = -1,
		Toggle = 0,
		Forward = 1
	}
}
