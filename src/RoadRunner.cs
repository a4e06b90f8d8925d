/*
 * Scrolls the parent object downward at velocity units per second and wraps it back to the top. It
 * stays still while stopped, paused or after game over.
 */
using UnityEngine;

public class RoadRunner : SingletonMono<RoadRunner> {
	
	public GameObject parent;
	public float velocity = 100f;
	public float minY = -721f;
	public float maxY = 721f;
	public bool isRun = true;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!isRun || Main.Instance.isPause || Main.Instance.isGameOver)
			return;

		float dt = Time.deltaTime;
		float value = dt * velocity;
		Vector3 v = parent.transform.localPosition;
		v.y -= value;
		// Snaps to maxY without carrying the overshoot, so y = -725 becomes 721.
		if(v.y < minY)
			v.y = maxY;
		
		parent.transform.localPosition = v;
	}
	
	public void Stop() {
		isRun = false;
	}
	
	public void Play() {
		isRun = true;
	}
	/// <summary>
	/// Stores half the given speed, so 300 becomes 150 units per second.
	/// </summary>
	public void SetSpeed(float v) {
		velocity = v / 2f;
	}
}
