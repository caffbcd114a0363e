// Stand-in for UnityEngine's WheelCollider and WheelHit: no suspension; ground contact is a plain flag the host can set.
namespace UnityEngine
{
	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		/// <summary>
		/// Whether the wheel touches the ground; true unless the host lifts the car off it.
		/// </summary>
		public bool isGrounded = true;

		/// <summary>
		/// While grounded, the hit is the scene's active collider on the "ground" layer; false when there is none.
		/// </summary>
		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit ();
			if (!isGrounded) {
				return false;
			}
			int ground = LayerMask.NameToLayer ("ground");
			foreach (Object o in FindObjectsOfType (typeof (Collider))) {
				Collider c = (Collider)o;
				if (c.enabled && !c.isTrigger && c.gameObject.layer == ground) {
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}
}
