using System;
using UnityEngine;

/// <summary>
/// Announces an enemy met for the first time, with its discovery image and name. The enemy is also
/// what the dialog's share button (DebuSNSButtonModifier, DiscoverEnemy) posts.
/// </summary>
public class DiscoverNewEnemyDialog : AppDialog {
	public UITexture image;
	public UILabel nameLabel;

	public event Action onClose = delegate {};

	public void Initialize(EnemyMetadata metadata) {
		DebuSNSButtonModifier.currentMetadata = metadata;
		image.mainTexture = SNSCharacterImageLoader.LoadDiscoverEnemyImage(metadata);
		nameLabel.text = metadata.localizedDisplayName;
	}

	public override void Close() {
		Dismiss();
		onClose();
	}
}
