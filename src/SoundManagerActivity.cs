/*
 * Plays the interface sounds through a single AudioSource that Awake adds to this object, so
 * PlaySound must not run before Awake, and each call sets that one source's clip, loop flag and
 * volume for the new sound. A call returns at once while AppPlayerPrefs.sound is off, whatever its
 * arguments.
 */
using UnityEngine;

/// <summary>
/// Plays the interface sounds from Resources/Sounds, unless the sound option is off.
/// </summary>
public class SoundManagerActivity : Activity
{
	public const string button = "button";
	public const string back = "back";
	public const string change_menu = "change_menu";
	public const string toggle = "toggle";
	public const string exercise_correct = "exercise_correct";
	public const string exercise_wrong = "exercise_wrong";

	#region static accesors
	protected static Activity _instance = null;
	public static SoundManagerActivity instance
	{
		get
		{
			return (SoundManagerActivity)Activity.getInstanceFromParent("SoundManagerActivity", ref _instance);
		}
	}
	#endregion

	private AudioSource source;

	void Awake()
	{
		source = gameObject.AddComponent<AudioSource>();
		// Not a screen: kept out of back and popAll.
		ActivityManager.getInstance().addActivityToExceptionList(this);
	}

	public override bool init()
	{
		if (!base.init())
			return false;
		setState = State.OPENED;
		return true;
	}

	public void PlaySound(string sound, float delay = 0f, bool loop = false, float volume = 1f)
	{
		if (!AppPlayerPrefs.sound)
			return;
		// The clip is loaded by name on every call, so "toggle" loads Sounds/toggle; the constants
		// above give such names.
		source.clip = Resources.Load<AudioClip>("Sounds/" + sound);
		source.loop = loop;
		source.volume = volume;
		source.PlayDelayed(delay);
	}
}
