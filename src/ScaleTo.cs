using System;
using UnityEngine;

/// <summary>
/// Idle pulse of a tool waiting in its tray: while enabled, the scale grows and shrinks around the scale
/// the object had when the pulse first ran. Disabled, it leaves the scale alone.
/// </summary>
public class ScaleTo : MonoBehaviour {

	Vector3 restScale;
	float pulseTime;

	void Start () {
		restScale = transform.localScale;
	}

	void Update () {
		// One grow-and-shrink a second, by a tenth of the rest scale at most.
		pulseTime += Time.deltaTime;
		float factor = 1 + 0.1f * (float)Math.Sin (pulseTime * 2 * Math.PI);
		transform.localScale = new Vector3 (restScale.x * factor, restScale.y * factor, restScale.z);
	}
}
