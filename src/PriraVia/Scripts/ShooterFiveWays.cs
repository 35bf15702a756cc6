/*
 * Converts player input into shots on the shared Shooter instance. A button press fires at the
 * last recorded pointer height. Pointer down and drag record that height and aim. Pointer up
 * records it, marks the after-shot state and then fires.
 */
using UnityEngine;

public class ShooterFiveWays : MonoBehaviour
{
	private float mouseY;

	private bool action = true;

	private void Start()
	{
	}

	private void Update()
	{
		// Any of the three inputs going down this frame triggers a shot; the flag is recomputed
		// every frame.
		this.action = Input.GetButtonDown("Fire1");
		this.action |= Input.GetButtonDown("Fire2");
		this.action |= Input.GetButtonDown("Jump");
		if (this.action)
		{
			Shooter.shtr.shoot(this.mouseY);
			this.action = false;
		}
	}

	public void ShootOnPointerUp()
	{
		Utils.DebugLog("Mouse Y " + this.mouseY);
		// Reads the pointer height at release, so the shot uses where the pointer was let go.
		this.mouseY = Input.mousePosition.y;
		Shooter.shtr.afterShoot();
		Shooter.shtr.shoot(this.mouseY);
		this.action = true;
	}

	public void ShootOnDrag()
	{
		this.mouseY = Input.mousePosition.y;
		Shooter.shtr.toShooting(this.mouseY);
	}

	public void ShootOnPointerDown()
	{
		this.mouseY = Input.mousePosition.y;
		Shooter.shtr.toShooting(this.mouseY);
	}
}
