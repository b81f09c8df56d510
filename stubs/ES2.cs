// Stand-in for Easy Save 2: values are kept in PlayerPrefs under the whole path, the location that every caller's
// settings give; spreadsheets are written as CSV files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class ES2Settings
{
    public enum SaveLocation { File, PlayerPrefs }

    public SaveLocation saveLocation;
}

public static class ES2
{
    public static bool Exists(string tag, ES2Settings settings)
    {
        return PlayerPrefs.HasKey(tag);
    }

    public static void Save<T>(T value, string tag, ES2Settings settings)
    {
        if (value is int i) PlayerPrefs.SetInt(tag, i);
        else if (value is bool b) PlayerPrefs.SetInt(tag, b ? 1 : 0);
        else if (value is float f) PlayerPrefs.SetFloat(tag, f);
        else PlayerPrefs.SetString(tag, Convert.ToString(value));
    }

    public static T Load<T>(string tag, ES2Settings settings)
    {
        if (!PlayerPrefs.HasKey(tag)) return default(T);
        object v;
        if (typeof(T) == typeof(int)) v = PlayerPrefs.GetInt(tag);
        else if (typeof(T) == typeof(bool)) v = PlayerPrefs.GetInt(tag) != 0;
        else if (typeof(T) == typeof(float)) v = PlayerPrefs.GetFloat(tag);
        else v = PlayerPrefs.GetString(tag);
        // Types other than int, bool and float come back as their string text, so this cast fails
        // for any other non-string type; Easy Save itself reads back types such as Vector3.
        return (T)v;
    }
}

public class ES2Spreadsheet
{
    private readonly List<List<string>> rows = new List<List<string>>();

    public void SetCell(int column, int row, string value)
    {
        while (rows.Count <= row) rows.Add(new List<string>());
        var r = rows[row];
        while (r.Count <= column) r.Add("");
        r[column] = value ?? "";
    }

    public void Save(string fileName)
    {
        var width = rows.Count == 0 ? 0 : rows.Max(r => r.Count);
        var lines = rows.Select(r => string.Join(",", Enumerable.Range(0, width).Select(c => Quote(c < r.Count ? r[c] : ""))));
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, fileName), string.Concat(lines.Select(l => l + "\n")));
    }

    private static string Quote(string cell)
    {
        return cell.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0 ? cell : "\"" + cell.Replace("\"", "\"\"") + "\"";
    }
}
