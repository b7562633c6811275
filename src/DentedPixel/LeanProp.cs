/*
 * Declares an empty class in a namespace, plus an enum of property names.
 */
namespace DentedPixel {
	public class LeanDummy {}
}
public enum LeanProp {
	position,
	localPosition,
	x,
	y,
	z,
	localX,
	localY,
	localZ,
	scale,
	color
}
