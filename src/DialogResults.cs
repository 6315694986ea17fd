/// <summary>
/// Dialog outcomes as integers; the Android set adds CLOSED, value 5, beyond the iOS set.
/// </summary>
public enum AndroidDialogResult : int {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
}

public enum IOSDialogResult : int {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4
}
