/*
 * Buff definition carrying a list of buff IDs, which starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Horizon.Model
{
    public class ClearBuffModel: BaseBuffModel
    {
        public List<int> clearBuffIDList  = new List<int>();
        public ClearBuffModel()
        {
        }
    }

}
