using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

/// <summary>
/// Group of cosmetic items with their prices.
/// </summary>
[Serializable]
public class UnlockPage
{
    public string id;
    public UnlockPageType type;
    public VisualData[] visuals;
    /// <summary>
    /// Prices, read alongside visuals.
    /// </summary>
    public int[] values;

    public bool IsUnlockAvailable()
    {
        return default(bool);
    }

    public List<T> GetAllLockedItems<T>() where T : VisualData
    {
        return default(List<T>);
    }

    public int GetLockedItemCount()
    {
        return default(int);
    }

    /// <summary>
    /// The default of -1 is a sentinel for the unlocked count.
    /// </summary>
    public int GetValueForUnlockedCount(int unlockedCount = -1)
    {
        return default(int);
    }

    /// <summary>
    /// Takes the item's position in the page.
    /// </summary>
    public int GetValueForItem(int itemIt)
    {
        return default(int);
    }

    public T[] GetAllItems<T>() where T : VisualData
    {
        return default(T[]);
    }
}

/// <summary>
/// Fixed first-unlock order for a page type and id.
/// </summary>
[Serializable]
public class FirstUnlocks
{
    public UnlockPageType type;
    public string id;
    
    [SerializeField]
    private FirstUnlockData[] unlocks;

    /// <summary>
    /// One unlock step, which may hold several visuals.
    /// </summary>
    [Serializable]
    private class FirstUnlockData
    {
        public VisualData[] visuals;
    }

    public VisualData GetElement(int index)
    {
        return default(VisualData);
    }
}

/// <summary>
/// Asset listing every item of one kind, with the item the player starts with.
/// </summary>
public class UnlockList<T> : ScriptableObject where T : VisualData
{
    public T starting;
    public UnlockPage[] pages;
    public FirstUnlocks[] firstUnlocks;
    /// <summary>
    /// Name-to-item table that Init builds, used for name lookup.
    /// </summary>
    private Dictionary<string, T> lookup;

    public void Init()
    {
    }

    public UnlockPage[] GetPagesByType(UnlockPageType t)
    {
        return default(UnlockPage[]);
    }

    public UnlockPage GetPageById(string id)
    {
        return default(UnlockPage);
    }

    public T GetByName(string name)
    {
        return default(T);
    }

    /// <summary>
    /// The number selects a page.
    /// </summary>
    public bool IsUnlockAvailableInPageByNumber(int number)
    {
        return default(bool);
    }

    public bool IsUnlockAvailableInPageByType(UnlockPageType t)
    {
        return default(bool);
    }

    public List<T> GetAllLockedItemsByPage(int number)
    {
        return default(List<T>);
    }

    public List<T> GetAllLockedItemsByPageType(UnlockPageType t)
    {
        return default(List<T>);
    }

    public List<T> GetAllItemsByPageType(UnlockPageType t)
    {
        return default(List<T>);
    }
    
    public List<T> GetAllItemsByPageNumber(int number)
    {
        return default(List<T>);
    }

    public int GetItemCount()
    {
        return default(int);
    }

    /// <summary>
    /// Gives the unlock at a given position in the first-unlock order for a page type.
    /// </summary>
    public T GetUnlockForPageType(UnlockPageType t, int unlockNumber)
    {
        return default(T);
    }

    public T GetUnlockForPage(UnlockPage page, int unlockNumber)
    {
        return default(T);
    }

    public T GetUnlockForPageId(string id, int unlockNumber)
    {
        return default(T);
    }
}
