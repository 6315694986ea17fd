/// <summary>
/// The application's identity, as the build settings give it.
/// </summary>
public static class App
{
	public class Status
	{
		public string bundleIdentifier = "com.example.game";
		public string bundleVersion = "1.0.0";
	}

	public static Status status = new Status();
}
