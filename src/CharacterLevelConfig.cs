using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds no fields, so dataMap is never filled by any code shown here.
/// </summary>
public class CharacterLevelConfig : ConfigBaseData {

	public CharacterLevelConfig()
	{
	}

	public static Dictionary<int, CharacterLevelConfig> dataMap = new Dictionary<int, CharacterLevelConfig>();
}

public class CharacterLevelConfigLoader : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
