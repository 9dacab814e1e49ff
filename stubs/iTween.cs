// Replacement for the iTween tweening library, which no registry serves: MoveBy only, moving an object
// evenly by the amount over the given seconds of game time, frame by frame.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 amount;
	float time, done;

	public static void MoveBy(GameObject target, Vector3 amount, float time) {
		Engine.Add(new iTween { amount = amount, time = time }, target);
	}

	public void Update() {
		float step = System.Math.Min(Time.deltaTime, time - done);
		done += step;
		gameObject.transform.position += amount * (step / time);
		if (done >= time)
			Engine.behaviours.Remove(this);
	}
}
