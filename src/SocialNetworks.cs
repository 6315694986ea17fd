/*
 * Builds localized share text by filling format strings with character names, total experience and
 * the app URL.
 */
using UnityEngine;

//ソーシャルネットワークに何か送信する時に使用する。
public class SocialNetworks : MonoBehaviour {

	//--------------------------
	//パブリックメンバ
	//--------------------------
	public HeroMetadata currentHeroMetadata;

	#region LIFE_CYCLE
	void Start() {
		// _heroModel is set here, so the detail message only works after Start has run.
		_heroModel = Models.Get<HeroModel>();
	}
	#endregion

	//--------------------------
	//パブリック関数
	//--------------------------
	public string MakeCommonShareMessage() {
		return MakeCharacterDetailShareMessage(currentHeroMetadata);
	}

	public string MakeCharacterDetailShareMessage(CharacterMetadata metadata) {
		string format = Localization.Get("STATUS_SNS_POST_MESSAGE");
		// The placeholders are {0} the name, {1} the total experience and {2} the URL. The "0,0"
		// format shows at least two digits with group separators, so 5 becomes "05" and 1234567
		// becomes "1,234,567" under a culture that uses commas.
		return string.Format(format, metadata.localizedDisplayName, _heroModel.totalExp.ToString("0,0"), Constants.Sns.applicationUrl);
	}

	public string MakeDiscoverEnemyShareMessage(EnemyMetadata metadata) {
		string format = Localization.Get("SNS_POST_MESSAGE_DISCOVER_ENEMY");
		// Here {0} is the enemy name and {1} the app URL.
		return string.Format(format, metadata.localizedDisplayName, Constants.Sns.applicationUrl);
	}

	//--------------------------
	//プライベートメンバ
	//--------------------------
	private HeroModel _heroModel;
}
