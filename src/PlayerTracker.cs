/*
 * Sends screen views and events to an analytics client chosen in Awake. That client is built from
 * the Google Analytics id, bundle identifier and bundle version. It opens a session when created
 * and closes it on quit. DummyClient has the same interface but only writes logs.
 */
using System.IO;
using System.Linq;
using UnityEngine;


public class PlayerTracker : MonoBehaviour {

	private abstract class Client {
		public abstract void TrackView(string name);
		public abstract void TrackEvent(string category, string action, string label);
		public abstract void Kill();
	}

	private class DummyClient : Client {

		public override void TrackView(string name) {
			Debug.Log("dummy track view: " + name);
		}

		public override void TrackEvent(string category, string action, string label) {
			// The parts are joined with the path separator only to make the log easy to read. An
			// empty label adds nothing to the path.
			string path = new string[]{
				"!DUMMY! TrackEvent",
				category,
				action,
				label,
			}.Aggregate((x, y) => System.IO.Path.Combine(x, y));
			Debug.Log(path);
		}

		public override void Kill() {
			Debug.Log("!DUMMY! kill client");
		}
	}

	private class AppClient : Client {
		private GoogleAnalyticsForApps body;

		public AppClient(string trackID, string appName, string appVersion, MonoBehaviour mono) {
			body = new GoogleAnalyticsForApps(trackID, appName, appVersion, mono);
			// The session opens when the client is created, and Kill closes it.
			body.TrackSession(true);
		}

		public override void TrackView(string name) {
			body.TrackAppview(name);
		}

		public override void TrackEvent(string category, string action, string label) {
			body.TrackEvent(category, label, action, 1);
		}

		public override void Kill() {
			body.TrackSession(false);
		}
	}

	Client client;

	void Awake() {
		string id = Constants.Sns.googleAnalyticsId;
		string bundleId = App.status.bundleIdentifier;
		string version = App.status.bundleVersion;
		// Every call on this component goes to the client created here.
		client = new AppClient(id, bundleId, version, this);
	}

	void OnApplicationQuit() {
		client.Kill();
	}


	public void TrackView(string name) {
		client.TrackView(name);
	}

	public void TrackEvent(string category, string action, string label = "") {
		client.TrackEvent(category, action, label);
	}

}
