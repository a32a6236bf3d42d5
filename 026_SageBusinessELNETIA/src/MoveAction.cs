/*
 * Lists three move actions: reading, moving and cleanup.
 */
namespace Sage.Business.ELNETIA
{
	public enum MoveAction
	{
		Reading,
		Moving,
		Cleanup
	}
}
