/*
 * Names the two hit reactions, beatback and beaten, numbered 0 and 1.
 */
namespace Horizon.Model
{
	public enum BeatenType
	{
		beatback,
		beaten
	}
}
