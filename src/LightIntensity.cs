using UnityEngine;

public class LightIntensity : MonoBehaviour {

	private Light lightComponent;
	public float min = 1.0f;
	public float max = 2.0f;
	public float smooth = 0.01f;

	// Use this for initialization
	void Start () {
		lightComponent = transform.gameObject.light;
		lightComponent.intensity = min;
	}
	
	// Update is called once per frame
	void Update () {

		// Per-frame step, so pulse speed follows frame rate.
		lightComponent.intensity += smooth;

		if (lightComponent.intensity >= max || lightComponent.intensity <= min) {

			// Reversing the step at either bound keeps brightness bouncing between min and max.
			smooth = -smooth;
		}

	}
}
