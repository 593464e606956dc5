/*
 * Describes the unlock pages and picks which item the next unlock hands out. UnlockPage holds a
 * page's items and its price steps, and asks the global unlock controller which items are owned.
 * FirstUnlocks keeps a fixed order of items, one group per unlock step. UnlockList<T> is an asset
 * that groups the pages, the starting item and those orders, and keeps an id lookup that Init
 * builds, or that GetByName and GetItemCount build on first use. The GetUnlock methods try the
 * fixed order for the step number first and otherwise pick a random locked item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;

[Serializable]
public class UnlockPage
{
    public string id;
    public UnlockPageType type;
    public VisualData[] visuals;
    /// <summary>
    /// Prices indexed by how many items of this page are owned; see GetValueForItem.
    /// </summary>
    public int[] values;

    public bool IsUnlockAvailable()
    {
        // True while at least one non-null visual is not yet unlocked.
        return GetLockedItemCount() > 0;
    }

    public List<T> GetAllLockedItems<T>() where T : VisualData
    {
        // OfType skips null entries and items of other types.
        return visuals.OfType<T>().Where(v => !StaticHelper.unlockController.IsUnlocked(v)).ToList();
    }

    public int GetLockedItemCount()
    {
        // Counts locked items of every type, whereas GetAllLockedItems keeps only type T.
        return visuals.Count(v => v != null && !StaticHelper.unlockController.IsUnlocked(v));
    }

    public int GetValueForUnlockedCount(int unlockedCount = -1)
    {
        // -1 means the count is taken from the current state. For example, 5 non-null visuals with
        // 2 locked give 3, so the price is values[3], or the last price if the array is shorter.
        if (unlockedCount == -1)
            unlockedCount = visuals.Count(v => v != null) - GetLockedItemCount();
        return GetValueForItem(unlockedCount);
    }

    public int GetValueForItem(int itemIt)
    {
        // Past the last price the last one holds.
        if (values == null || values.Length == 0)
            return 0;
        // For example, with values {100, 200, 300}, index 5 gives 300 and a negative index gives
        // 100.
        return values[Mathf.Clamp(itemIt, 0, values.Length - 1)];
    }

    public T[] GetAllItems<T>() where T : VisualData
    {
        return visuals.OfType<T>().ToArray();
    }
}

[Serializable]
public class FirstUnlocks
{
    public UnlockPageType type;
    public string id;
    
    [SerializeField]
    private FirstUnlockData[] unlocks;

    [Serializable]
    private class FirstUnlockData
    {
        public VisualData[] visuals;
    }

    public VisualData GetElement(int index)
    {
        // index is the unlock step. A step out of range, or one with no item array, gives null so
        // that the caller falls back.
        if (unlocks == null || index < 0 || index >= unlocks.Length || unlocks[index].visuals == null)
            return null;
        // Returns the first item of that step not yet owned, or null once all of them are owned.
        return unlocks[index].visuals.FirstOrDefault(v => v != null && !StaticHelper.unlockController.IsUnlocked(v));
    }
}

public class UnlockList<T> : ScriptableObject where T : VisualData
{
    public T starting;
    public UnlockPage[] pages;
    public FirstUnlocks[] firstUnlocks;
    /// <summary>
    /// Maps an id to its item. For a repeated id a later page wins over an earlier one, and
    /// `starting` wins over all of them.
    /// </summary>
    private Dictionary<string, T> lookup;

    public void Init()
    {
        lookup = new Dictionary<string, T>();
        foreach (UnlockPage page in pages)
        {
            foreach (T item in page.visuals.OfType<T>())
                lookup[item.id] = item;
        }
        if (starting != null)
            lookup[starting.id] = starting;
    }

    public UnlockPage[] GetPagesByType(UnlockPageType t)
    {
        return pages.Where(p => p.type == t).ToArray();
    }

    public UnlockPage GetPageById(string id)
    {
        return pages.FirstOrDefault(p => p.id == id);
    }

    public T GetByName(string name)
    {
        // Built on first use if Init has not run yet.
        if (lookup == null)
            Init();
        T item;
        if (name != null && lookup.TryGetValue(name, out item))
            return item;
        return null;
    }

    public bool IsUnlockAvailableInPageByNumber(int number)
    {
        // number is a zero-based index into pages, and an index out of range throws.
        return pages[number].IsUnlockAvailable();
    }

    public bool IsUnlockAvailableInPageByType(UnlockPageType t)
    {
        return GetPagesByType(t).Any(p => p.IsUnlockAvailable());
    }

    public List<T> GetAllLockedItemsByPage(int number)
    {
        return pages[number].GetAllLockedItems<T>();
    }

    public List<T> GetAllLockedItemsByPageType(UnlockPageType t)
    {
        return GetPagesByType(t).SelectMany(p => p.GetAllLockedItems<T>()).ToList();
    }

    public List<T> GetAllItemsByPageType(UnlockPageType t)
    {
        return GetPagesByType(t).SelectMany(p => p.GetAllItems<T>()).ToList();
    }
    
    public List<T> GetAllItemsByPageNumber(int number)
    {
        return pages[number].GetAllItems<T>().ToList();
    }

    public int GetItemCount()
    {
        if (lookup == null)
            Init();
        return lookup.Count;
    }

    public T GetUnlockForPageType(UnlockPageType t, int unlockNumber)
    {
        // The fixed order comes first; past it, or when its step is owned, a random locked item.
        FirstUnlocks first = firstUnlocks == null ? null : firstUnlocks.FirstOrDefault(f => f.type == t);
        // An item of another type becomes null through the `as` cast, which also leads to the
        // random fallback.
        T item = first == null ? null : first.GetElement(unlockNumber) as T;
        if (item != null)
            return item;
        // Gives null when no page of this type has a locked item of type T.
        return RandomOf(GetAllLockedItemsByPageType(t));
    }

    public T GetUnlockForPage(UnlockPage page, int unlockNumber)
    {
        // Matches both type and id, unlike GetUnlockForPageType, which takes the first entry of
        // the type.
        FirstUnlocks first = firstUnlocks == null ? null : firstUnlocks.FirstOrDefault(f => f.type == page.type && f.id == page.id);
        T item = first == null ? null : first.GetElement(unlockNumber) as T;
        if (item != null)
            return item;
        return RandomOf(page.GetAllLockedItems<T>());
    }

    public T GetUnlockForPageId(string id, int unlockNumber)
    {
        UnlockPage page = GetPageById(id);
        return page == null ? null : GetUnlockForPage(page, unlockNumber);
    }

    private static T RandomOf(List<T> items)
    {
        if (items.Count == 0)
            return null;
        // The integer overload of Random.Range excludes its upper bound, so every index from 0 to
        // Count - 1 can be picked.
        return items[UnityEngine.Random.Range(0, items.Count)];
    }
}
