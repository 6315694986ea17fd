/*
 * Loads share images from Resources by metadata id, from one folder for character details and
 * another for enemy discovery. Resources.Load returns null when no texture exists at that path.
 */
using UnityEngine;

public class SNSCharacterImageLoader : MonoBehaviour {

	private static readonly string characterDirectory = "Sns/Character Share Images";
	private static readonly string discoverEnemyDirectory = "Sns/Discover Enemy Share Images";

	public static Texture2D LoadCharacterImage (CharacterMetadata metadata)
	{
		return Resources.Load<Texture2D>(characterDirectory + "/" + metadata.id);
	}

	public static Texture2D LoadDiscoverEnemyImage (CharacterMetadata metadata)
	{
		// オズ化発見した際の画像
		return Resources.Load<Texture2D>(discoverEnemyDirectory + "/" + metadata.id);
	}

}
