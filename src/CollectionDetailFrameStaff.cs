/*
 * Fills the staff detail frame from one StaffMetadata and manages its special image. Awake builds
 * one image panel per frame. Each Initialize shows the standing sprite and labels, tries to unlock
 * the special image and sets the button to Locked or Unlocked. The button then either opens the
 * panel or is skipped, and the unlock condition can be shown in a dialog.
 */
using UnityEngine;

public class CollectionDetailFrameStaff : MonoBehaviour
{
	[Header("Information")]
	public CharacterAnimator animator;
	public UILabel displayNameLabel;
	public UILabel commentLabel;
	public UILabel spotLabel;
	
	[Header("Special")]
	public GameObject specialImageButton;
	[HideInInspector] public GameObject specialImagePanel;

	StaffMetadata _metadata;
	StateManager _specialImageButtonStateManager;

	void Awake ()
	{
		// The panel is made once here and reused by every later Initialize call, which only hides
		// it again.
		specialImagePanel = CreateSpecialImagePanel();
	}
	
	public void Initialize(StaffMetadata metadata)
	{
		_metadata = metadata;
		
		animator.characterMetadata = _metadata;
		
		// Staff play only the standing animation, not a walk loop.
		var anim = animator.PlayAnimation("Stand");
		if (anim == null) {
			animator.spriteAnimator.Sprite.atlas = null;
		}
		
		if (metadata.isLocked) {
			animator.spriteAnimator.Sprite.color = Color.black;
			
		}
		else {
			animator.spriteAnimator.Sprite.color = Color.white;
		}
		
		//スプライトのpixelsize設定
		animator.spriteAnimator.Sprite.MakePixelPerfect();

		displayNameLabel.text = metadata.localizedDisplayName;
		commentLabel.text = metadata.localizedComment;
		spotLabel.text = metadata.localizedSpotName;
		
		_specialImageButtonStateManager = specialImageButton.GetComponentInChildren<StateManager>();
		// The unlock attempt comes before isLockedSpecialImage is read, so a condition met since
		// the last visit is reflected straight away.
		_metadata.TryUnlockSpecialImage();
		
		if (!_metadata.isLockedSpecialImage) {
			_specialImageButtonStateManager.ChangeState("Unlocked");
		} else {
			_specialImageButtonStateManager.ChangeState("Locked");
		}
		
		// The panel is hidden so that moving to another staff member does not leave the previous
		// image open.
		specialImagePanel.SetActive(false);
	}
	
	GameObject CreateSpecialImagePanel()
	{
		var path = string.Join("/", new [] {
			"Collection",
			"Special Image Panel",
		});
		
		var panel = GameObject.Instantiate(Resources.Load<GameObject>(path)) as GameObject;
		var panelt = panel.transform;
		panelt.parent = this.transform;
		panelt.localScale = Vector3.one;
		panelt.localPosition = Vector3.zero;
		
		return panel;
	}
	
	public void OpenSpecialImagePanel()
	{
		// The decision uses the button state set in Initialize rather than reading the metadata
		// again.
		if (_specialImageButtonStateManager.currentStateName == "Locked") {
			Debug.Log("Locked");
			
		} else {
			specialImagePanel.GetComponent<SpecialImagePanel>().Initialize(_metadata);
		}
	}
	
	public void ShowUnlockCondition()
	{
		// The dialog body is the unlock condition text that the metadata supplies.
		var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
		dialog.title = Localization.Get("COLLECTION_SPECIAL_IMAGE_UNLOCK_CONDITION_TITLE");
		dialog.body = _metadata.GetUnlockableCondition();
	}
	
}
