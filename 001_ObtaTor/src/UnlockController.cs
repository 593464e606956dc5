/*
 * Tracks which balls and cannons are owned and which one of each is selected, keyed by item id,
 * and stores this as JSON under one key through PersistentData. Awake runs Init, which prepares
 * both item lists, applies remote coin prices and then loads the saved data. Every query reads
 * `data`, so LoadData or ResetData must have run first. Data keeps HashSets for lookups, and
 * DataSave keeps arrays for the JSON. Each setter writes to storage at once and raises
 * OnDataChanged by default, and the runtime type of an item decides whether it is a ball or a
 * cannon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnlockController : MonoBehaviour
{
    public event Action OnDataChanged;

    private const string KEY_DATA = "UNLOCK_CONTROLLER_DATA_KEY";

    [SerializeField] 
    public UnlockListBalls balls;
    [SerializeField]
    public UnlockListCannon cannons;

    [Serializable]
    private class DataSave
    {
        public string[] ball_unlocked;
        public string ball_selected;
        public string[] cannon_unlocked;
        public string cannon_selected;
    };

    private class Data
    {
        public HashSet<string> ball_unlocked;
        public string ball_selected;
        public HashSet<string> cannon_unlocked;
        public string cannon_selected;

        public static Data FromSave(DataSave s)
        {
            Data d = new Data();
            // A missing array, whether null from the JSON or never set in a new DataSave, becomes
            // an empty set.
            d.ball_unlocked = new HashSet<string>(s.ball_unlocked ?? new string[0]);
            d.ball_selected = s.ball_selected;
            d.cannon_unlocked = new HashSet<string>(s.cannon_unlocked ?? new string[0]);
            d.cannon_selected = s.cannon_selected;
            return d;
        }

        public DataSave ToSave()
        {
            DataSave s = new DataSave();
            s.ball_unlocked = new List<string>(ball_unlocked).ToArray();
            s.ball_selected = ball_selected;
            s.cannon_unlocked = new List<string>(cannon_unlocked).ToArray();
            s.cannon_selected = cannon_selected;
            return s;
        }
    }

    
    private Data data;

    /// <summary>
    /// Lets a caller that passed emit = false raise one notification itself after several changes.
    /// </summary>
    public void Emit()
    {
        OnDataChanged?.Invoke();
    }

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        balls.Init();
        cannons.Init();
        InitSaykitBalls();
        LoadData();
    }

    void InitSaykitBalls()
    {
        // The first and second coin pages take their prices from the remote config when it has any.
        UnlockPage[] gemPages = balls.GetPagesByType(UnlockPageType.Gems);
        int[] prices1 = SayKitConfigAccess.GetCustomizeCoins1Prices();
        int[] prices2 = SayKitConfigAccess.GetCustomizeCoins2Prices();
        // With only one Gems page, only prices1 is applied; a null or empty price array from the
        // config leaves the asset's own values.
        if (gemPages.Length > 0 && prices1 != null && prices1.Length > 0)
            gemPages[0].values = prices1;
        if (gemPages.Length > 1 && prices2 != null && prices2.Length > 0)
            gemPages[1].values = prices2;
    }

    public void LoadData()
    {
        DataSave s;
        // Missing or unreadable saved data resets everything to the starting items and writes that
        // state back.
        if (!PersistentData.TryLoadJsonData(KEY_DATA, out s) || s == null)
        {
            ResetData();
            return;
        }
        data = Data.FromSave(s);
        // The starting items are always owned, and stand in for a missing selection.
        data.ball_unlocked.Add(balls.starting.id);
        data.cannon_unlocked.Add(cannons.starting.id);
        // GetByName returns null for an id the list does not contain, so that id is replaced.
        // These corrections stay in memory until the next save.
        if (balls.GetByName(data.ball_selected) == null)
            data.ball_selected = balls.starting.id;
        if (cannons.GetByName(data.cannon_selected) == null)
            data.cannon_selected = cannons.starting.id;
    }

    public void SaveData()
    {
        PersistentData.SaveJsonData(data.ToSave(), KEY_DATA);
    }

    public void ResetData()
    {
        // An empty DataSave produces empty sets through the null handling in FromSave.
        data = Data.FromSave(new DataSave());
        data.ball_unlocked.Add(balls.starting.id);
        data.ball_selected = balls.starting.id;
        data.cannon_unlocked.Add(cannons.starting.id);
        data.cannon_selected = cannons.starting.id;
        SaveData();
    }

    public bool IsSelected<T>(T item) where T : VisualData
    {
        // Only ball and cannon items are tracked, so any other VisualData is never selected.
        if (item is BallVisualData)
            return item.id == data.ball_selected;
        if (item is CannonVisualData)
            return item.id == data.cannon_selected;
        return false;
    }

    public bool IsUnlocked<T>(T item) where T : VisualData
    {
        if (item is BallVisualData)
            return data.ball_unlocked.Contains(item.id);
        if (item is CannonVisualData)
            return data.cannon_unlocked.Contains(item.id);
        return false;
    }

    /// <summary>
    /// For any other VisualData type nothing changes, but the data is still saved and the event
    /// still fires.
    /// </summary>
    public void SetSelected<T>(T item, bool emit = true) where T : VisualData
    {
        if (item is BallVisualData)
            data.ball_selected = item.id;
        else if (item is CannonVisualData)
            data.cannon_selected = item.id;
        SaveData();
        if (emit)
            Emit();
    }

    /// <summary>
    /// Adding an id that is already owned leaves the set as it was; the save and the event still
    /// happen.
    /// </summary>
    public void SetUnlocked<T>(T item, bool emit = true) where T : VisualData
    {
        if (item is BallVisualData)
            data.ball_unlocked.Add(item.id);
        else if (item is CannonVisualData)
            data.cannon_unlocked.Add(item.id);
        SaveData();
        if (emit)
            Emit();
    }

    public int GetUnlockedCount<T>() where T : VisualData
    {
        // Any type other than CannonVisualData, VisualData itself included, counts the balls.
        return typeof(T) == typeof(CannonVisualData) ? data.cannon_unlocked.Count : data.ball_unlocked.Count;
    }

    public int GetTotalCount<T>() where T : VisualData
    {
        // Counts the distinct ids in the list's lookup, and that includes the starting item.
        return typeof(T) == typeof(CannonVisualData) ? cannons.GetItemCount() : balls.GetItemCount();
    }

    public T GetSelected<T>() where T : VisualData
    {
        // An unknown selected id falls back to the starting item. The `as` cast gives null when T
        // is not the list's item type or a base of it.
        if (typeof(T) == typeof(CannonVisualData))
            return (cannons.GetByName(data.cannon_selected) ?? cannons.starting) as T;
        return (balls.GetByName(data.ball_selected) ?? balls.starting) as T;
    }

    /// <summary>
    /// Falls back to the starting ball when the selected ball is not unlocked.
    /// </summary>
    public void DetectLockedBall()
    {
        BallVisualData selected = GetSelected<BallVisualData>();
        // SetSelected also saves and raises OnDataChanged.
        if (!IsUnlocked(selected))
            SetSelected(balls.starting);
    }

    /// <summary>
    /// 1-based position of the selected ball among all balls of the list's pages (debug display).
    /// </summary>
    public int GetSelectedBallNumber()
    {
        List<BallVisualData> all = new List<BallVisualData>();
        foreach (UnlockPage page in balls.pages)
            all.AddRange(page.GetAllItems<BallVisualData>());
        // A ball on no page, such as a starting ball listed only as `starting`, gives IndexOf -1
        // and so a result of 0. A ball on two pages counts at its first position.
        return all.IndexOf(GetSelected<BallVisualData>()) + 1;
    }

    [Button]
    public void Test()
    {
    }
}
