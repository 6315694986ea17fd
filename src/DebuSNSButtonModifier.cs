/*
 * Before the SNSButton posts, fills in its texture and message from the static currentMetadata
 * according to shareType. The button's collider is disabled during the post and enabled again on
 * success or failure.
 */
using UnityEngine;

// SNSButton内のTexture、Messageを、シーンの状態に合わせて変更する。
public class DebuSNSButtonModifier : MonoBehaviour {

	public enum ShareType {
		CollectionDetail,
		DiscoverEnemy
	}

	/// <summary>
	/// Static and shared by every instance, so it must be set before the post begins.
	/// </summary>
	public static CharacterMetadata currentMetadata;

	public ShareType shareType = ShareType.CollectionDetail;
	public SNSButton snsButton;

	void Start() {
		if (snsButton == null) {
			snsButton = GetComponent<SNSButton>();
		}

		snsButton.onPosting += OnPosting;
		snsButton.OnPostSucceeded += OnPostSucceeded;
		snsButton.OnPostFailed += OnPostFailed;
	}

	void OnDestroy() {
	}

	void OnPosting(object sender, System.EventArgs args) {
		// Turning off the collider stops further taps until a result event arrives.
		snsButton.collider.enabled = false;

		if (shareType == ShareType.CollectionDetail) {
			snsButton.texture = SNSCharacterImageLoader.LoadCharacterImage(currentMetadata);
			snsButton.message = Linker.Get<SocialNetworks>().MakeCharacterDetailShareMessage(currentMetadata);
		} else if (shareType == ShareType.DiscoverEnemy) {
			snsButton.texture = SNSCharacterImageLoader.LoadDiscoverEnemyImage(currentMetadata);
			// The DiscoverEnemy path needs EnemyMetadata; any other metadata type casts to null
			// here.
			snsButton.message = Linker.Get<SocialNetworks>().MakeDiscoverEnemyShareMessage(currentMetadata as EnemyMetadata);
		}
	}

	void OnPostSucceeded() {
		snsButton.collider.enabled = true;
	}

	void OnPostFailed() {
		snsButton.collider.enabled = true;
	}

}
