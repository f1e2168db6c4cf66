/*
 * Caches buff models by id, reading each one from file on its first request.
 */
using UnityEngine;
using System.Collections.Generic;
using Horizon.BuffEditor;
using Horizon.Model;

namespace Valsania.Manager
{
    public class BuffModelMgr
    {
        public BuffModelMgr()
        {
        }

        public static BaseBuffModel GetBuff(int buffID)
        {
            if (_buffModelDic.ContainsKey(buffID))
            {
                return _buffModelDic[buffID];
            }
            else
            {
                // The read result is cached even when null, and the same instance is returned to
                // every later caller.
                BaseBuffModel model = BuffFileReader.Read(buffID);
                _buffModelDic.Add(buffID, model);
                return model;
            }
        }

       private static Dictionary<int, BaseBuffModel> _buffModelDic = new Dictionary<int, BaseBuffModel>();
    }
}
