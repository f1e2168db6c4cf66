/*
 * Sends an object in a straight line along a direction for 5 seconds at a random speed of 7 to 10,
 * then deactivates it, appends it to the static pool and calls the finish callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Valsania.Effect
{
    public class LiuxingCom : MonoBehaviour
    {
        public Vector3 direction;
        public float duration;
        public bool isRunning;
        /// <summary>
        /// Shared by every instance; each finished instance adds itself.
        /// </summary>
        public static List<LiuxingCom> pool = new List<LiuxingCom>();

        private float _speed;
        public Action<LiuxingCom> finishCallback;

        public void OnStart(Vector3 dir, Action<LiuxingCom> finishCallback)
        {
            direction = dir;
            isRunning = true;
            duration = 5;
            gameObject.SetActive(true);
            _speed = UnityEngine.Random.Range(7, 10f);
            // Faces the object along dir; direction is not normalized, so the distance per second
            // is _speed times its length.
            transform.LookAt(transform.position + dir);
            this.finishCallback = finishCallback;
        }

        void Update()
        {
            if (!isRunning)
            {
                return;
            }
            duration -= Time.deltaTime;
            if (duration < 0)
            {
                isRunning = false;
                pool.Add(this);
                gameObject.SetActive(false);
                if (finishCallback != null)
                {
                    finishCallback(this);
                    // Cleared after the call so the callback fires once per OnStart.
                    finishCallback = null;
                }
            }
            else
            {
                transform.position += Time.deltaTime * _speed * direction;

            }
        }
    }
}
