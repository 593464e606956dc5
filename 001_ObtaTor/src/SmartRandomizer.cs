/*
 * Generic over T, storing an item array, a float chance array and a last-returned index; item
 * getters return default(T), counts return 0, and the chance helper returns null.
 */
using System.Collections.Generic;

public class SmartRandomizer<T>
{
	private T[] _array;
	private float[] _chanceArray;
	private int _lastReturned;
	public void InitNewArraay(List<T> array) { }
	private void initChances() { }
	public T GetRandomItem() { return default(T); }
	public T GetItemByIterator(int it) { return default(T); }
	public int GetItemCount() { return 0; }
	public int GetRandomIterator() { return 0; }
	private float[] GetAdjustedChances() { return null; }
	private void AdjustInternalChances(int selected) { }
}
