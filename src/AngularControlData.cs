/*
 * Inspector-editable settings for angular control: toggles, forward and backward forces, a
 * dead-zone angle pair and a time value.
 */
using UnityEngine;

[System.Serializable]
public class AngularControlData {
	public bool AlwaysControl;
	public bool DeadZone;
	public float AngularVelocityForceForward = 80f;
	public float AngularVelocityForceBackward = 80f;
	public Vector2 DeadZoneAngle = new Vector2 (90,270);
	public float TimeToDeath = 3f;
}
