/*
 * Wraps PlayerPrefs with typed reads and writes by string key; a bool is stored as the int 1 or 0
 * and reads as true only when the stored int is exactly 1.
 */
using UnityEngine;

public class GameData
{
    public int DataReadInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public string DataReadString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public bool DataReadBool(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public void DataWrite(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void DataWrite(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
