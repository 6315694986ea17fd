/*
 * On each load, when the saved app version differs from the running bundle version, this removes
 * the listed entries from the raw "count" data before any model reads it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VersionUpReviewRequestSettingReset : MonoBehaviour
{
	public VersionUpReviewRequestSettingReset()
	{
	}
	
	void Awake()
	{
		// The handler is attached in Awake and only takes effect if this object wakes before
		// Models.Load runs.
		Models.willLoad += this.Touch;
	}
	
	public void Touch(Models models)
	{
		var lastVersion = models.storage.version;
		
		var currentVersion = App.status.bundleVersion;
		
		var removeTargets = new List<string> {
			Reviews.NEVER_SHOW_KEY,
			Reviews.JUMP_REVIEW_REWARD,
			
		};

		// If app updated
		if (lastVersion != currentVersion) {
			
			// Without any "count" data there is nothing to remove.
			if (!models.storage.data.Contains("count"))
				return;
			
			var count = models.storage.data["count"] as IDictionary;
			var items = count["items"] as IList;
			
			// The loop runs backwards, so RemoveAt does not shift items that have not been checked
			// yet.
			for(var i = items.Count - 1; i >= 0; i--) {
				
				var item = items[i] as IDictionary;
				var k = item.GetString("name", string.Empty);
				
				if (!removeTargets.Contains(k))
					continue;
				
				if (Debug.isDebugBuild) Debug.Log("Remove Data:" + k);
				items.RemoveAt(i);
			}
			
			// The edited list is written back into storage, so the count model loads it without
			// the removed entries.
			count["items"] = items;
			models.storage.data["count"] = count;
			
		}
	}
}
