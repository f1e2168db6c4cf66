/*
 * Exposes Show(name), whose body is empty, so calling it has no effect.
 */
using UnityEngine;

namespace Valsania.Manager
{
    public class GuideManager
    {
        
        public GuideManager()
        {
            
        }

        public void Show(string name)
        {
        }
    }
}
