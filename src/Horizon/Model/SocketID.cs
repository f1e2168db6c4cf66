/*
 * Static socket numbers 0 to 3, held as mutable statics rather than constants.
 */
using UnityEngine;


namespace Horizon.Model
{
	public class SocketID
	{
        public static int RootSocket=0;
        public static int BosomSocket = 1;
        public static int HeadSocket = 2;
        public static int WeapenSocket = 3;
		public SocketID ()
		{
		}
	}
}
