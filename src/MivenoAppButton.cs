/*
 * Sets the required WebLinkButton on this object to the configured other-app URL when it wakes.
 */
using UnityEngine;

[RequireComponent(typeof(WebLinkButton))]
public class MivenoAppButton : MonoBehaviour
{
	WebLinkButton webLinkButton;
	
	void Awake()
	{
		webLinkButton = GetComponent<WebLinkButton>();
		webLinkButton.url = Constants.Sns.otherAppUrl;
	}
}
