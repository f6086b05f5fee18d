// Stand-in for the PlayerPrefsX helper: bools kept in PlayerPrefs as 1/0 ints.
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
}
