/*
 * Reads the saved maximum star health, or 5 if none is stored, and gives every MonsterBucket in
 * the scene that value as both its current and its maximum health.
 */
using UnityEngine;

public class MonsterBucketLoader : MonoBehaviour
{
	void Awake()
	{
		if (!PersistentData.TryLoadJsonData("monster_bucket_params", out int maxStarHealth))
		{
			maxStarHealth = 5;
		}

		foreach (var starBucket in FindObjectsOfType<MonsterBucket>())
		{
			starBucket.starHealth = maxStarHealth;
		}

		foreach (var monsterBucket in FindObjectsOfType<MonsterBucket>())
		{
			monsterBucket.starHealthMax = maxStarHealth;
		}
	}
}
