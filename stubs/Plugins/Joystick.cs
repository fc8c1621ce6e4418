// Stands in for the virtual-controls plug-in's analog joystick (VCAnalogJoystickBase): each
// joystick registers under its name; the host sets the axes of the one named "stick".
using System.Collections.Generic;
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
	static readonly List<VCAnalogJoystickBase> instances = new List<VCAnalogJoystickBase>();

	/// <summary>The name GetInstance finds it by (set in the scene).</summary>
	public string joystickName = "stick";
	float mAxisX, mAxisY;

	/// <summary>Horizontal axis, -1 (left) to 1 (right); the host sets it from its input.</summary>
	public float AxisX { get { return mAxisX; } set { mAxisX = Mathf.Clamp(value, -1f, 1f); } }

	/// <summary>Vertical axis, -1 (back) to 1 (forward); the host sets it from its input.</summary>
	public float AxisY { get { return mAxisY; } set { mAxisY = Mathf.Clamp(value, -1f, 1f); } }

	void Awake()
	{
		instances.Add(this);
	}

	void OnDestroy()
	{
		instances.Remove(this);
	}

	/// <summary>The living joystick with that name, or null.</summary>
	public static VCAnalogJoystickBase GetInstance(string name)
	{
		return instances.Find(j => j != null && j.joystickName == name);
	}
}
