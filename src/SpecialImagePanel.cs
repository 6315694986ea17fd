/*
 * Full-screen viewer for a staff member's special image: opening loads the texture and replays the
 * show tweens, and closing hides it and drops the texture.
 */
using UnityEngine;

public class SpecialImagePanel : MonoBehaviour
{
	public UITexture image;
	public UITweener[] showTweens;
	
	public void Initialize(StaffMetadata metadata)
	{
		// The image path is Collection/Special Images/ followed by the metadata name.
		var path = string.Join("/", new [] {
			"Collection",
			"Special Images",
			metadata.name,
		});

		image.mainTexture = Resources.Load<Texture2D>(path);
		image.MakePixelPerfect();
		
		this.gameObject.SetActive(true);
		
		foreach (var tween in showTweens) {
			// Each tween is reset first, so every open replays the animation from the start.
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
		image.mainTexture = null;
	}
}
