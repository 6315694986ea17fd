using UnityEngine;
using System;

/// <summary>
/// Throws targets along a Hopper curve. Each target flies on its own Hopper, so any number can be
/// in flight at once; onFinish reports each one as it lands.
/// </summary>
public class Shooter : MonoBehaviour
{
	public class ShootEventArgs : EventArgs
	{
		public GameObject target;
	}

	public event EventHandler<ShootEventArgs> onFinish = delegate {};

	/// <summary>
	/// The flight starts from the target's current position. Callers set the returned Hopper's
	/// duration.
	/// </summary>
	public Hopper Shoot (GameObject target, Vector3 to, float height)
	{
		var hopper = PrepareHopper(target);
		hopper.Hop(to, height);
		return hopper;
	}

	public Hopper ShootBounce (GameObject target, Vector3 to, float height, int bounceCount, float bounciness)
	{
		var hopper = PrepareHopper(target);
		hopper.HopBounce(to, height, bounceCount, bounciness);
		return hopper;
	}

	Hopper PrepareHopper (GameObject target)
	{
		var hopper = target.GetComponent<Hopper>();
		if (hopper == null) {
			hopper = target.AddComponent<Hopper>();
		}
		// Removed first, so a target shot again before landing is reported once.
		hopper.onFinish -= OnFinishHop;
		hopper.onFinish += OnFinishHop;
		return hopper;
	}

	void OnFinishHop (object sender, Hopper.FinishEventArgs args)
	{
		var hopper = sender as Hopper;
		hopper.onFinish -= OnFinishHop;

		var shootEventArgs = new ShootEventArgs();
		shootEventArgs.target = hopper.gameObject;
		onFinish(this, shootEventArgs);
	}
}
