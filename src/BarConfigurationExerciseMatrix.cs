using UnityEngine;

/// <summary>
/// <c>BarConfigurationExerciseMatrix</c> class
/// Configuration for buttons on Bar when Learn Matrix UI is on
/// New buttons configurations are achieved implementing BarConfiguration in new subclasses
/// </summary>
public class BarConfigurationExerciseMatrix : BarConfiguration
{
	private const string languageSheet = "ExerciseMatrix";

	private GameObject dragButton;
	private TweenColor tween;

	private void Awake()
	{
		dragButton = Extensions.FindChildByName(transform, "DragButton").gameObject;
		tween = dragButton.GetComponentInChildren<TweenColor>();
	}

	public override void init()
	{
		// The drag button colour is reset on every init, so an unfinished tween from a previous
		// drag is not left showing.
		ResetTween();
		// Drag start plays the colour tween forward and drag end reverses it; finish removes both
		// handlers so static events keep no reference to this bar.
		GeometryDragDropItem.OnDragBeginTrigger += PlayTweenForward;
		GeometryDragDropItem.OnDragFinishTrigger += PlayTweenReverse;
	}

	public override void finish()
	{
		GeometryDragDropItem.OnDragBeginTrigger -= PlayTweenForward;
		GeometryDragDropItem.OnDragFinishTrigger -= PlayTweenReverse;
	}

	private void ResetTween()
	{
		tween.value = tween.from;
		tween.ResetToBeginning();
	}

	private void PlayTweenForward()
	{
		tween.PlayForward();
	}

	public void PlayTweenReverse()
	{
		tween.PlayReverse();
	}
}
