/*
 * Holds a list of socket objects and, when debug is set, draws a red sphere of radius 0.2 at each
 * one in the editor's gizmo pass; every entry must be non-null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valsania.Components
{
    public class SocketController : MonoBehaviour
    {
        public float radius;
        public List<GameObject> socketList = new List<GameObject>();
        public bool debug = false;

        public void OnDrawGizmos()
		{
            if (debug)
            {
                Gizmos.color = Color.red;
                for (int i = 0; i < socketList.Count; i++)
                {
                    Gizmos.DrawSphere(socketList[i].transform.position, 0.2f);
                }
            }
		}

    }
}
