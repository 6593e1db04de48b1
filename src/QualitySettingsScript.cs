using UnityEngine;

public class QualitySettingsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// systemMemorySize is reported in megabytes.
		if(SystemInfo.systemMemorySize<1600) //If RAM is less than 1600MB, use less aggressive quality.
		{
			// Quality levels are indexes into the project's Quality settings list. Passing true
			// also applies expensive changes such as anti-aliasing.
			QualitySettings.SetQualityLevel(0,true);
		}
		else
		{
			QualitySettings.SetQualityLevel(1,true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
