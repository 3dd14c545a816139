/*
 * Checks that ElementPrefs round-trips bool and byte arrays through PlayerPrefs, that an unset key
 * gives an empty bool array but a null byte array, and that HasChanged names each key a set
 * touches, including flags1 for the bool array.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Xunit;

public class ElementPrefsTests
{
    [Fact]
    public void KeepsBoolAndByteArraysAndNamesEachKeySet()
    {
        PlayerPrefs.DeleteAll();
        List<string> changed = new List<string>();
        System.Action<string> listener = changed.Add;
        ElementPrefs.HasChanged += listener;
        try
        {
            ElementPrefs.SetBoolArray("flags", new[] { true, false, true });
            ElementPrefs.SetByteArray("bytes", new byte[] { 0, 7, 255 });
        }
        finally { ElementPrefs.HasChanged -= listener; }

        Assert.Equal(new[] { true, false, true }, ElementPrefs.GetBoolArray("flags"));
        Assert.Equal(new byte[] { 0, 7, 255 }, ElementPrefs.GetByteArray("bytes"));
        Assert.Empty(ElementPrefs.GetBoolArray("never"));
        Assert.Null(ElementPrefs.GetByteArray("never"));
        Assert.Contains("flags", changed);
        Assert.Contains("flags1", changed);
        Assert.Contains("bytes", changed);
    }
}
