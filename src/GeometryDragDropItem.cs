/*
 * Starting a drag dims the parent's Body sprite and recolors its Body(Clone) sprite. A release
 * onto an object carrying GeometryDragDropSurface destroys the clone and tells
 * ExerciseMatrixActivity to show the matrix visor for the enclosing MatrixButtonScript's id. Any
 * other release restores Body and resets that button's position. Both release paths raise the
 * static finish event, paired with the begin event raised at drag start.
 */
using UnityEngine;

public class GeometryDragDropItem : UIDragDropItem 
{
	/// <summary>
	/// Alpha given to the Body sprite while dragging; both release paths set it back to 1.
	/// </summary>
	private const float alphaValue = 0.4f;
	// onDragBegin delegate declaration
	public delegate void onDragBegin();	
	// onDragFinish delegate declaration
	public delegate void onDragFinish();
	// onDragBegin event
	public static onDragBegin OnDragBeginTrigger;
	// onDragFinish event
	public static onDragFinish OnDragFinishTrigger;

	protected override void OnDragDropStart()
	{
		Transform t = transform.parent.FindChildByName("Body");
		if(t != null)
		{
			UISprite bsprite = t.gameObject.GetComponent<UISprite>();
			bsprite.alpha = alphaValue;
		}

		t = transform.parent.FindChildByName("Body(Clone)");
		if(t != null)
		{
			UISprite csprite = t.gameObject.GetComponent<UISprite>();
			csprite.color = new Color32(1, 65, 124, 255);  //blue
		}

		// Call the event trigger if implemented
		if(OnDragBeginTrigger != null) OnDragBeginTrigger();
		base.OnDragDropStart();
	}

	protected override void OnDragDropRelease(GameObject surface)
	{	
		MatrixButtonScript buttonScript = NGUITools.FindInParents<MatrixButtonScript>(gameObject);

		if(surface != null)
		{
			// Check if the surface where we released the object is the GeometryDragDropSurface
			GeometryDragDropSurface o = surface.GetComponent<GeometryDragDropSurface>();

			if (o != null)  
			{
				gameObject.GetComponent<BoxCollider>().enabled = true;

				Transform t = transform.parent.FindChildByName("Body");
				if(t != null) 
				{
					UISprite sprite = t.gameObject.GetComponent<UISprite>();
					sprite.alpha = 1f;
				}
				
				t = transform.parent.FindChildByName("Body(Clone)");
				if(t != null) 
				{
					Destroy(t.gameObject);
				}
				
				ExerciseMatrixActivity.instance.SwitchToMatrixVisor(buttonScript.id);
				
				if(OnDragFinishTrigger != null) OnDragFinishTrigger();
				
				// Returning here skips base.OnDragDropRelease, so the base release handling runs
				// only for drops that miss the surface.
				return;
			}
		}
		
		Transform transformToMove = transform.parent.FindChildByName("Body");
		
		if(transformToMove != null) 
		{
			transformToMove.gameObject.GetComponent<UISprite>().alpha = 1f;
		}
		
		buttonScript.ResetPosition();
		
		if(OnDragFinishTrigger != null) OnDragFinishTrigger();
		base.OnDragDropRelease(surface);
	}
}
