/*
 * Declares a component with no members of its own.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SterrPathFinding : MonoBehaviour
	{
	}
}
