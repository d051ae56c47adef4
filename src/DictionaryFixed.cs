/*
 * Plain Dictionary subclass adding nothing; the booster and fail counts use it.
 */
using System.Collections.Generic;

public class DictionaryFixed<TKey, TValue> : Dictionary<TKey, TValue> {
}
