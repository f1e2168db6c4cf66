/*
 * Shield buff definition with hp, max and rebound flag; isPrecent defaults to true.
 */
using UnityEngine;

namespace Horizon.Model
{
	public class ShieldBuffModel : BaseBuffModel
	{
        public float hp;
        public int max;
        public bool isReboundDamage;
        public bool isPrecent = true;
		public ShieldBuffModel ()
		{
		}

	}
}
