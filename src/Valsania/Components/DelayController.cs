/*
 * Staggers the appearance of effects: each enable shrinks the object to zero, and every listed
 * effect reappears after its own random delay of 0 to 0.6 s.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Components
{
    public class DelayController : UnityEngine.MonoBehaviour
    {
        public List<GameObject> effects = new List<GameObject>();

        public DelayController()
        {

        }

        private void OnEnable()
        {
            this.transform.localScale = Vector3.zero;
            for(int i = 0 ; i < effects.Count ; i++)
            {
                StartCoroutine(DelayCor(effects[i]));
            }
        }

        System.Collections.IEnumerator DelayCor(GameObject go)
        {
            yield return 0;
            go.SetActive(false);
            float delayTime = UnityEngine.Random.Range(0f, 0.6f);
            yield return new UnityEngine.WaitForSeconds(delayTime);

            go.SetActive(true);
            // Full scale returns as soon as the first effect's delay ends; with an empty list the
            // scale stays zero.
            this.transform.localScale = Vector3.one;
        }
    }

}
