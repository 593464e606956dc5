/*
 * Stores the player's key counts and decides for each level whether a key appears. On each level
 * load, keySpawned is set for challenge levels only, and Key objects read it on the same event.
 * KeyPickedUp updates the counts, draws a new cooldown and saves. The completion handler clears
 * the per-level pickup flag.
 */
using System.Linq;
using UnityEngine;

public class KeyController : MonoBehaviour {
    const string DATA_KEY = "KEYCONTROLLER_DATA_KEY";
    public Data data;
    public bool keySpawned;
    int[] firstKeyLevels = new int[]{3,8,19};


    void Awake() {
        PersistentData.TryLoadJsonData(DATA_KEY, out data);
        LevelController.Instance.OnLevelLoaded += OnLevelLoaded;
        LevelController.Instance.OnLevelCompleted += OnLevelCompleted;
    }

    public void SaveData() {
        PersistentData.SaveJsonData(data, DATA_KEY);
    }

    public bool HasSeenKey() {
        return data.totalPickedUpKeys >= 1;
    }

    public void ChestRoomOpened() {
        data.numChestRoomsSeen++;
        SaveData();
    }

    void OnLevelLoaded() {
        keySpawned = ShouldSpawnKey();        
    }

    bool ShouldSpawnKey() {
        return LevelController.Instance.currentLevel.IsChallenge();
    }

    public void KeyPickedUp() {
        data.keys++;
        data.totalPickedUpKeys++;
        data.pickedUpKeyThisLevel = true;
        GenerateKeyCooldown();
        SaveData();
        // A count of exactly 1 means this is the first key ever collected, so the introduction
        // label appears only once.
        if(data.totalPickedUpKeys == 1) {
            GuiController.ShowPermanentLabel("You found your first key!", "Get 3 keys to unlock new levels!", pos: GuiController.LabelPos.UpperMiddle, delay: 1, warp: true, 
            textStyle: GuiTextStyle.Text1, bjuttonText: "Continue", onClickButtonAndClose: () => {}, labelAlignment: TMPro.HorizontalAlignmentOptions.Center, textAlignment: TMPro.HorizontalAlignmentOptions.Center);
        }
    }

    void OnLevelCompleted() {
        data.pickedUpKeyThisLevel = false;
        SaveData();
    }

    void GenerateKeyCooldown() {
        // The integer Range excludes its upper bound, which gives 10 to 19. A stored levelIndex
        // listed in firstKeyLevels sets the cooldown to 0 instead.
        data.keyCooldown = Random.Range(10,20);
        if(firstKeyLevels.Contains(LevelController.Instance.data.levelIndex)) data.keyCooldown = 0;
        SaveData();
    }

    [Button]
    void SpawnKey() {
        GameObject.FindObjectOfType<KeyController>().keySpawned = true;
    }

    public bool HaveEnoughKeysForChestRoom() {
        // Three keys are required, and any higher count also qualifies.
        return data.keys >= 3;
    }



    [System.Serializable]
    public struct Data {
        public int keys;
        public int totalPickedUpKeys;
        public int numChestRoomsSeen;
        public bool pickedUpKeyThisLevel;
        public int keyCooldown;
    }
}
