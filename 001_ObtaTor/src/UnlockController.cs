using System;
using System.Collections.Generic;
using CalleDex;
using CalleDex.Saykit;
using UnityEngine;

public class UnlockController : MonoBehaviour
{
    public event Action OnDataChanged;

    /// <summary>
    /// Key under which progress is stored.
    /// </summary>
    private static string KEY_DATA;

    [SerializeField] 
    public UnlockListBalls balls;
    [SerializeField]
    public UnlockListCannon cannons;

    /// <summary>
    /// Serializable mirror of the progress data, with arrays in place of sets.
    /// </summary>
    [Serializable]
    private class DataSave
    {
        public string[] ball_unlocked;
        public string ball_selected;
        public string[] cannon_unlocked;
        public string cannon_selected;
    };

    /// <summary>
    /// Runtime form of the progress; sets keep each unlocked name at most once.
    /// </summary>
    private class Data
    {
        public HashSet<string> ball_unlocked;
        public string ball_selected;
        public HashSet<string> cannon_unlocked;
        public string cannon_selected;

        /// <summary>
        /// Builds runtime data from the saved form.
        /// </summary>
        public static Data FromSave(DataSave s)
        {
            return null;
        }

        /// <summary>
        /// Converts back to the serializable form for saving.
        /// </summary>
        public DataSave ToSave()
        {
            return null;
        }
    }

    
    private Data data;

    public void Emit()
    {
    }

    void Awake()
    {
    }

    public void Init()
    {
    }

    void InitSaykitBalls()
    {
    }

    public void LoadData()
    {
    }

    public void SaveData()
    {
    }

    public void ResetData()
    {
    }

    public bool IsSelected<T>(T item) where T : VisualData
    {
        return default(bool);
    }

    public bool IsUnlocked<T>(T item) where T : VisualData
    {
        return default(bool);
    }

    /// <summary>
    /// Pass emit as false to change several items before raising OnDataChanged once.
    /// </summary>
    public void SetSelected<T>(T item, bool emit = true) where T : VisualData
    {
    }

    /// <summary>
    /// The emit flag works as in SetSelected.
    /// </summary>
    public void SetUnlocked<T>(T item, bool emit = true) where T : VisualData
    {
    }

    public int GetUnlockedCount<T>() where T : VisualData
    {
        return default(int);
    }

    public int GetTotalCount<T>() where T : VisualData
    {
        return default(int);
    }

    public T GetSelected<T>() where T : VisualData
    {
        return default(T);
    }

    [Button]
    public void Test()
    {
    }
}
