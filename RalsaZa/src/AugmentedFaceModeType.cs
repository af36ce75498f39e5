/*
 * Switches face augmentation off or to a mesh; Disabled, value zero, is the default.
 */
namespace RalsaZa
{
	public enum AugmentedFaceModeType
	{
		Disabled,
		Mesh
	}
}
