/*
 * Base for steering entities. It caches the Transform in Awake and exposes heading, side and
 * position from it, plus a radius used for gizmos. PredictFuturePosition returns the current
 * position here and is virtual so moving subclasses can extrapolate. OnDrawGizmos caches the
 * Transform itself, because it also runs in the editor when Awake has not.
 */
using UnityEngine;

namespace SimpleSteer
{

	/// <summary>
	/// This is a really basic game entity class. The Moving Entity derives from this.
	/// </summary>
	public class BaseGameEntity : MonoBehaviour
	{
		
		#region Variable Declarations	
		/// <summary>
		/// _drawGizmos switches the wire sphere on or off in the scene view.
		/// </summary>
		[SerializeField]
		protected bool _drawGizmos = false;
		
		/// <summary>
		/// Basic radius of the entity
		/// </summary>
		public float _bRadius = 1f;
		#endregion
		
		#region Properties
		/// <summary>
		/// Gets or sets the Basic radius of the entity.(meters measured with above the vehicle)
		/// </summary>
		/// <value>The Basic radius of the entity.</value>
		public float BRadius
		{
			get{ return _bRadius;}
			set{ _bRadius = value;}
		}
		
		/// <summary>
		/// Gets the heading direction of the entity
		/// </summary>
		public Vector3 Heading(){return transform.forward;}
		
		/// <summary>
		/// Gets the Side direction of the entity
		/// </summary>
		public Vector3 Side(){return transform.right;}
		
		/// <summary>
		/// Gets the position of the entity
		/// </summary>
		public Vector3 Pos(){return transform.position;}
		
		/// <summary>
		/// Gets a cached version of the transform Component
		/// </summary>
		/// <value>The transform.</value>
		public Transform Transform
		{
			get;
			// The setter is private and Awake assigns it, so subclasses that override Awake must
			// call base.Awake or Transform stays null.
			private set;
		}
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Predicts the future position.
		/// </summary>
		/// <returns>The future position.</returns>
		/// <param name="predictionTime">Prediction time.</param>
		public virtual Vector3 PredictFuturePosition(float predictionTime)
		{
			// An entity that does not move has its current position as its future position.
			return Transform.position;
		}
		#endregion
		
		#region MonoBehaviour Messages
		
		/// <summary>
		/// Awake is always called before any Start functions
		/// </summary>
		protected virtual void Awake()
		{
			// The result is stored once here and read by all the position and direction members.
			Transform = GetComponent<Transform>();
		}

		/// <summary>
		/// OnDrawGizmos allows you to draw Gizmos in the scene view for visualisation and debugging purposes
		/// </summary>
		protected virtual void OnDrawGizmos()
		{
			// Check if this behaviours gizmo's should be rendered.
			if(_drawGizmos)
			{
				// Force cache of Transform if needs be.
				if(Transform == null)
					Transform = GetComponent< Transform >();
				
				// Draws a blue wire sphere of radius _bRadius centred on the entity, not scaled by
				// lossyScale.
				Gizmos.color = Color.blue;
				
				// Draw a wire sphere gizmo representing this game entities _bRadius value.
				Gizmos.DrawWireSphere(Transform.position, _bRadius);
			}
		}

		#endregion
	}
}
