using UnityEngine;

namespace SimpleSteer
{
	/// <summary>
	/// A wall that Radar sorts apart from vehicles and obstacles; SteerWallAvoidance casts rays at its collider.
	/// </summary>
	public class Wall : BaseGameEntity
	{
		public Collider BCollider
		{
			get { return GetComponent<Collider>(); }
		}
	}
}
