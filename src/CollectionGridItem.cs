/*
 * A single grid cell: it shows a character's image and label and, when selected, opens the detail
 * screen for that character.
 */
using System.Collections;
using UnityEngine;

public class CollectionGridItem : MonoBehaviour
{
	public UILabel idLabel;
	public UITexture characterImage;
	
	CharacterMetadata metadata;
	
	ScreenRoot _screenRoot;
	ScreenRoot screenRoot {
		get {
			if (_screenRoot == null) {
				_screenRoot = GetComponentInParent<ScreenRoot>();
			}
			return _screenRoot;
		}
	}
	
	public void Initialize(CharacterMetadata metadata)
	{
		this.metadata = metadata;
		
		characterImage.mainTexture = SNSCharacterImageLoader.LoadCharacterImage(metadata);
		characterImage.MakePixelPerfect();
		
		// A locked character shows "???" and a black silhouette instead of its name.
		if (metadata.isLocked) {
			idLabel.text = "???";
			characterImage.color = Color.black;
		}
		else {
			// Staff cells use the full display name, and all other types use the short name.
			idLabel.text = metadata is StaffMetadata ? metadata.localizedDisplayName : metadata.localizedShortName;
			characterImage.color = Color.white;
		}
	}
	
	public void OnSelect()
	{
		// The "metadata" key is the one CollectionDetailScreen.OnEnter reads.
		screenRoot.ChangeScreen("Collection Detail", new Hashtable {
			{ "metadata", metadata },
		});
	}
}
