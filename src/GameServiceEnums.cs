/// <summary>
/// Leaderboard time spans, collection scopes, achievement states and types, and connection states
/// as integers; the GC and GP pairs share values, TODAY 0 through ALL_TIME 2 and FRIENDS 0, GLOBAL
/// 1.
/// </summary>
public enum GCBoardTimeSpan : int {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GCCollectionType : int {
	GLOBAL = 1,
	FRIENDS = 0
}

public enum GPAchievementState : int {
	STATE_UNLOCKED = 0,
	STATE_REVEALED = 1,
	STATE_HIDDEN = 2
}

public enum GPAchievementType : int {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}

public enum GPBoardTimeSpan : int {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}

public enum GPCollectionType : int {
	GLOBAL = 1,
	FRIENDS = 0
}

public enum GPConnectionState : int {
	STATE_UNCONFIGURED = 0,
	STATE_DISCONNECTED = 1,
	STATE_CONNECTING = 2,
	STATE_CONNECTED = 3
}
