/*
 * Shows one character's detail frame and pages through the other characters of the same type.
 * OnEnter builds the ordered list and a frame prefab chosen by type. Initialize fills that frame,
 * counts views for interstitial ads and hides the prev and next buttons at the ends of the list.
 * Prev and Next reuse the same frame with the neighbouring metadata.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CollectionDetailScreen : MonoBehaviour, IState
{
	/// <summary>
	/// The static counter survives leaving and re-entering the screen, so ad pacing counts every
	/// detail view in the session.
	/// </summary>
	static int interstitialCount = 0;
	
	public GameObject nextButton;
	public GameObject prevButton;

	[HideInInspector] public GameObject frameObject;
	
	List<CharacterMetadata> _metadataList;
	CharacterMetadata _currentMetadata;
	
	public void OnEnter(Hashtable parameters)
	{
		var metadata = parameters["metadata"] as CharacterMetadata;
		// The filter and order match CollectionGrid, so Prev and Next follow the order of the grid
		// the player chose from.
		_metadataList = Metadatas.SeekAssignables<CharacterMetadata>()
									.Where(md => md.type == metadata.type)
									.OrderBy(md => md.order)
									.ToList();
		frameObject = CreateDetailFrame(metadata.type);
		Initialize(frameObject, metadata);
	}
	
	GameObject CreateDetailFrame(string type)
	{
		var path = string.Join("/", new [] {
			"Collection",
			"Detail Frame " + type,
		});
		
		frameObject = GameObject.Instantiate(Resources.Load<GameObject>(path)) as GameObject;
		var framet = frameObject.transform;
		framet.parent = this.transform;
		framet.localScale = Vector3.one;
		// The frame is placed 10 units above this screen's origin at native scale.
		framet.localPosition = new Vector3(0, 10, 0);
		
		return frameObject;
	}
	
	void Initialize(GameObject go, CharacterMetadata metadata)
	{
		interstitialCount++;
		// Every fifth view shows an ad. Views one to four only raise the count; the fifth makes it
		// 5, which is above 4, so the count resets to 0 and the ad shows. Prev and Next count as
		// views.
		if (interstitialCount > 4) {
			interstitialCount = 0;
			Linker.Get<AdMobInterstitials>().Show("Common Interstitial");
			if (Debug.isDebugBuild) Debug.Log("CollectionDetailScreen: Interstitial");
		}

		DebuSNSButtonModifier.currentMetadata = metadata;
		
		// The type string picks the frame component, and any type other than Staff or Enemy is
		// treated as a hero.
		if (metadata.type == "Staff") {
			var frame = go.GetComponent<CollectionDetailFrameStaff>();
			frame.Initialize(metadata as StaffMetadata);
		}
		else if (metadata.type == "Enemy") {
			var frame = go.GetComponent<CollectionDetailFrameEnemy>();
			frame.Initialize(metadata as EnemyMetadata);
		}
		else {
			var frame = go.GetComponent<CollectionDetailFrame>();
			frame.Initialize(metadata as HeroMetadata);
		}
		
		
		_currentMetadata = metadata;
		var idx = _metadataList.IndexOf(_currentMetadata);
		// The buttons are hidden at the ends of the list, which keeps Prev and Next inside its
		// range. For example, at index 0 of 3 only Next shows.
		prevButton.SetActive(idx > 0);
		nextButton.SetActive(idx < _metadataList.Count-1);
	}
	
	public void Prev()
	{
		var idx = _metadataList.IndexOf(_currentMetadata);
		Initialize(frameObject, _metadataList[idx-1]);
	}
	
	public void Next()
	{
		var idx = _metadataList.IndexOf(_currentMetadata);
		Initialize(frameObject, _metadataList[idx+1]);
	}
	
	public void OnExit()
	{
	}
	
	public void ScreenBack()
	{
		Linker.Get<ScreenRoot>().ChangeScreen("Collection");
	}
}
