/*
 * Pairs a candidate character with the score used to rank it.
 */
using Valsania.Entity;

namespace Valsania.Manager
{
	public class TargetItem
	{
		public CharacterEntity target;
		public float distance;
	}
}
