/*
 * Declares a stage entity type with no members beyond an empty constructor.
 */
using UnityEngine;

namespace Valsania.Entity
{
	public class BarracksEntity: BaseStageEntity
	{
		public BarracksEntity()
		{
			
		}
	}
}
