using System.Collections.Generic;
using Valsania;
using Valsania.Manager;
using UnityEngine;

/// <summary>
/// Holds a list of talent types, usually filled in the inspector; this class never reads it.
/// </summary>
public class TalentGroup : MonoBehaviour
{
    public List<TalentType> talentTypeList = new List<TalentType>();

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
