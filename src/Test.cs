/*
 * Once started, waits one frame and then, every 2.3 seconds while the object stays active, asks
 * the UI manager for a blue 3D label reading 123456, seven units above this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test : MonoBehaviour
{

 

    float time;
    void Start()
    {
        StartCoroutine(WaitFor());
     
    }

    public IEnumerator WaitFor()
    {
        yield return null;

        while (true)
        {
            yield return new WaitForSeconds(2.3f);
          
            Main.GetUIManager().Show3DLabel(ELabel3DType.heroBloodLabel, Camera.main, gameObject, new Vector3(0f, 7, 0f), "123456", Color.blue);
        }
    }

    // Update is called once per frame
    void Update()
    {
      
    }
}
