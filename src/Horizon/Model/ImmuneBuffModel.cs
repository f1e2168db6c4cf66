/*
 * Buff definition adding an immunity type and a once flag.
 */
using UnityEngine;

namespace Horizon.Model
{
	public class ImmuneBuffModel :BaseBuffModel
	{
        public bool once;
        public ImmuneType immuneType;
		public ImmuneBuffModel ()
		{
		}

	}
}
