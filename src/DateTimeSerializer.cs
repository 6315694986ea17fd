/*
 * Round-trips a DateTime through its Int64 binary form, and on read accepts any numeric object.
 */
using System;

public static class DateTimeSerializer {
	public static object Serialize(DateTime date) {
		return date.ToBinary();
	}

	public static DateTime Deserialize(object o) {
		return DateTime.FromBinary(Convert.ToInt64(o));
	}
}
