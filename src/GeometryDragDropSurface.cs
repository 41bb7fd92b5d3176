using UnityEngine;

/// <summary>
/// DragDropSurface component. This is what you attach to the surface that will accept drops from GeometryDragDropItem components.
/// </summary>
public class GeometryDragDropSurface : MonoBehaviour
{
	// No need for a script in this class, it just identifies the object
}
