// Stands in for Vuforia's abstract behaviours that the scene's Vuforia components derive from.
using UnityEngine;

namespace Vuforia
{
	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }

	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }

	public abstract class CylinderTargetAbstractBehaviour : MonoBehaviour { }
}
