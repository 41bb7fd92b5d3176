/*
 * Drives a panel of links. At start it hides each cover icon that has no Android link and narrows
 * that icon's parent, and icon clicks open the matching cover's link. Other buttons play a sound
 * and open fixed web or mail links, and GoToCover closes the panel. An Update counter counts
 * frames since the panel was last enabled.
 */
using UnityEngine;


using System.Collections.Generic;

using System;

using Object = UnityEngine.Object;

public class MoreGames : MonoBehaviour

{
    public GameObject validationMenu;

	public coversData[] covers;

	int updateCounter;

	List<coversData> coversForCurrentDevice = new List<coversData>();

	int CloseChangeScreen = 2;

	// Use this for initialization
	void Start () {
		for (int i = 0; i < covers.Length; i++)
		{
			// Each hidden icon shrinks its parent's width by 380, read fresh each time, so two
			// hidden icons under one parent take off 760 in total.
			if (string.IsNullOrEmpty(covers[i].androidLink))
			{
				covers[i].icon.SetActive(false);
				covers[i].icon.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(covers[i].icon.transform.parent.GetComponent<RectTransform>().sizeDelta.x - 380, covers[i].icon.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
			}
		}
	}
		
	void OnEnable()
	{
		updateCounter = 0;
	}

	// Update is called once per frame
	void Update () 
	{
		// Counts 0, 1, 2 and then 3 on the frames after enabling, then stays at 3 until OnEnable
		// resets it.
		if (updateCounter < CloseChangeScreen)
		{
			updateCounter++;
		}
		else if (updateCounter == CloseChangeScreen)
		{
			updateCounter++;
		}
	}

	public void ClickOnIcon(GameObject buttonObject)
	{
		for (int i = 0; i < covers.Length; i++)
		{
			// Matches on the clicked object's name, so every cover with that imageName opens its
			// link.
			if (covers[i].imageName == buttonObject.name)
			{
				SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
                Application.OpenURL (covers[i].androidLink);
			}
		}
	}

	public void OpenBriviRixWebsite()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
        Application.OpenURL("http://www.studio.example");
    }

    public void OpenSendEmail()
    {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
        Application.OpenURL("mailto:info@studio.example?subject=Info&body=EmailBody");
    }

	public void GoToCover()
	{
		// The sound still plays after deactivation, because it goes through the
		// SoundManagerActivity instance.
		this.gameObject.SetActive(false);
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0.0f, false, 1.0f);
	}

    [Serializable]
	public class coversData
	{
		public string imageName;

		public string iosLink;

		public string androidLink;

		public string otherLink;

		public GameObject icon;
	}
}
