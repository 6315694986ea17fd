using UnityEngine;

public class ZucksBanner : MonoBehaviour {
	
	/**
	 * バナー広告のポジション
	 * 複数指定したい時は xor で繋げて下さい。
	 * LEFT | TOP,       RIGHT | TOP,
	 * LEFT | BOTTOM,    RIGHT | BOTTOM,
	 * LEFT | CENTER_VERTICAL, RIGHT | CENTER_VERTICAL,
	 * TOP | CENTER_HORIZONTAL, BOTTOM | CENTER_HORIZONTAL,
	 */
	[SerializeField]
	private BannerPosition[] position;
	
	/**
	 * マージン
	 */
	[SerializeField]
	private Margin margin;
	
	private ZucksAdNetworkBanner banner;

	[SerializeField]
	private bool autoShow = true;
	
	[SerializeField]
	private string mediaId = string.Empty;
	
	/** 幅 */
	[SerializeField]
	private float width = 320;
	
	/** 高さ */
	[SerializeField]
	private float height = 50;

	/// <summary>
	/// The SDK banner is created in Awake so it exists before OnEnable calls Show.
	/// </summary>
	void Awake () {
		banner = gameObject.AddComponent<ZucksAdNetworkBanner>();
		banner.MediaId = mediaId;
		banner.Width = width;
		banner.Height = height;
		banner.Position = position;
		banner.margin = margin;
	}

	public void Show () {
		// A zero or negative size is rejected with an error log, and nothing is shown.
		if (banner.Width <= 0 || banner.Height <= 0) {
			Debug.LogError("ZucksBanner: Requires specified more than zero to Width and Height.");
			return;
		}
		banner.ShowRelative();
	}

	/**
	 * 広告を非表示
	 * 
	 */
	public void Hide () {
		banner.Hide();
	}

	void OnEnable () {
		if (autoShow) {
			Show();
		}
	}

	/// <summary>
	/// Disabling the object always hides the banner, even when autoShow is false.
	/// </summary>
	void OnDisable () {
		Hide();
	}
}
