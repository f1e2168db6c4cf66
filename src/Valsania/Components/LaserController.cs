/*
 * Keeps several line renderers on the same points and scrolls the _Mask and _Distortion texture
 * offsets of each one's material on every update, which makes the beam appear to flow.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valsania.Components
{
    public class LaserController : UnityEngine.MonoBehaviour
    {
        #pragma warning disable 0414
        public List<LineRenderer> lineRendererList = new List<LineRenderer>();
        public float speed = 1f;

        Color _ColorBuffer = Color.white;
        float _FadeIn = 1f;

        Vector2 _Offset2 = Vector3.zero;
        Vector2 _Offset1 = Vector3.zero;

        public LaserController()
        {

        }

        /// <summary>
        /// Shrinks every line to two points, keeping whatever the first two held.
        /// </summary>
        public void ClearPosition()
        {
            for(int i = 0; i < lineRendererList.Count; ++i)
            {
                lineRendererList[i].positionCount = 2;
            }
        }

        /// <summary>
        /// Writing past the end grows that line to index + 1 points before setting the point.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            for(int i = 0; i < lineRendererList.Count; ++i)
            {
                if(lineRendererList[i].positionCount > index)
                {
                    lineRendererList[i].SetPosition(index, position);
                }
                else
                {
                    lineRendererList[i].positionCount = index + 1;
                    lineRendererList[i].SetPosition(index, position);
                }
            }
        }

        public void Update()
        {
            UpdateMaterials();
        }

        void UpdateMaterials()
        {
            for(int i = 0; i < lineRendererList.Count; ++i)
            {
                // Reading .material gives this renderer its own material instance, so changes here
                // do not reach other users of the shared material.
                Material material = lineRendererList[i].material;
                if (material != null)
                {
                    _ColorBuffer = material.GetColor("_TintColor");
                    // _FadeIn is 1 and is not changed here, so the tint alpha is forced fully
                    // opaque every frame.
                    _ColorBuffer.a = _FadeIn;
                    material.SetColor("_TintColor", _ColorBuffer);

                    _Offset1 = material.GetTextureOffset("_Mask");
                    _Offset2 = material.GetTextureOffset("_Distortion");

                    if (Application.isPlaying)
                    {
                        // The offsets grow without bound at speed units per second; with speed 1
                        // and default tiling the pattern shifts one texture repeat per second.
                        _Offset1.x += speed * Time.deltaTime;
                        _Offset2.x += speed * Time.deltaTime;
                    }
                    else
                    {
                        // Outside play mode each call advances by a fixed 0.016666668 instead of
                        // the frame time.
                        _Offset1.x += speed * 0.016666668f;
                        _Offset2.x += speed * 0.016666668f;
                    }

                    material.SetTextureOffset("_Mask", this._Offset1);
                    material.SetTextureOffset("_Distortion", this._Offset2);
                }
            }
            
        }
    }

}
