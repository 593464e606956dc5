/*
 * Keeps a bucket-monster index saved with PersistentData and reloads it on Awake when its key
 * exists. Its getters return fixed values: no monster buckets to load, a replacement of 0 and a
 * null bucket.
 */
using UnityEngine;

public class RemoteConfigController : MonoBehaviour
{
    [SerializeField]
    public MonsterBucket[] bucketMonsters;

    private Data data;

    private struct Data
    {
        public int currentBucketMonster;
    }

    public bool loadMonsterBuckets => false;

    private const string DATA_KEY = "REMOTE_CONFIG_CONTROLLER_DATA_KEY";



    public int environmentReplacement => default(int);

    public void Awake()
    {
        Load();
    }

    private void Load()
    {
        // Without a saved key, data keeps its default, currentBucketMonster 0.
        if (PlayerPrefs.HasKey(DATA_KEY))
            data = PersistentData.LoadJsonData<Data>(DATA_KEY);
    }

    private void Save()
    {
        PersistentData.SaveJsonData(data, DATA_KEY);
    }

    public MonsterBucket GetMonsterBucket(int index = 0)
    {
        return null;
    }

    private void LevelController_OnLevelCompleted()
    {

    }

    private void LevelController_OnLevelLoaded()
    {

    }
}
