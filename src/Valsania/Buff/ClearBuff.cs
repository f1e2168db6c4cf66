/*
 * On start, after the base start has set up duration and effect, removes every buff ID listed in
 * the model through the buff controller.
 */
using UnityEngine;
namespace Valsania.Buff
{
	/// <summary>
	/// Clear buff.
	/// 驱散buff
	/// </summary>
	public class ClearBuff : BaseBuff
	{
		public ClearBuff ()
		{
		}

		public override void OnStart ()
		{
			base.OnStart ();
			Horizon.Model.ClearBuffModel m = (Horizon.Model.ClearBuffModel)model;
			
			for (int i = 0; i < m.clearBuffIDList.Count; i++) 
			{
				buffController.RemoveBuff(m.clearBuffIDList[i]);
			}
		}
	}
}
