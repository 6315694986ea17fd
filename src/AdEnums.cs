/*
 * Integer-valued enumerations for banner sizes, ad error codes, and display ad sizes and view
 * types. TapjoyDisplayAdSize also gives each size as text.
 */
using System.ComponentModel;

public enum GADBannerSize : int {
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
}

public enum NendErrorCode : int {
	AD_SIZE_TOO_LARGE = 0,
	INVALID_RESPONSE_TYPE = 1,
	FAILED_AD_REQUEST = 2,
	FAILED_AD_DOWNLOAD = 3,
	AD_SIZE_DIFFERENCES = 4
}

public enum TapjoyDisplayAdSize : int {
	/// <summary>
	/// The Description attribute holds the size as width by height pixels, and can be read through
	/// reflection.
	/// </summary>
	[Description("320x50")]
	SIZE_320X50 = 0,
	[Description("640x100")]
	SIZE_640X100 = 1,
	[Description("768x90")]
	SIZE_768X90 = 2
}

public enum TapjoyViewType : int {
	OFFERWALL = 0,
	FULL_SCREEN_AD = 1,
	VIDEO_AD = 2
}
