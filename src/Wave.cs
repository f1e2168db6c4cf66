/*
 * While isWave is set, lowers magnitude by speed per second and pushes frequency and magnitude to
 * the Image's material, stopping updates once magnitude is no longer positive.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    // 是否开启波浪效果
    public bool isWave;
    // 波浪频率
    public float frequency;
    // 波浪幅度
    public float magnitude;
    // 衰减速度
    public float speed;

    private Material _material;

    private void Start()
    {
        _material = transform.GetComponent<UnityEngine.UI.Image>().material;
    }

    void Update()
    {
        if (isWave)
        {
            if (magnitude > 0)
            {
                // The last step can push magnitude below zero, and that value is still sent once.
                magnitude -= Time.deltaTime * speed;

                //更新shader属性
                _material.SetFloat("_Frequency", frequency);
                _material.SetFloat("_Magnitude", magnitude);
            }
        }
    }
}
