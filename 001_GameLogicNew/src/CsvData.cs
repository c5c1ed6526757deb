using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// A CSV table read from a TextAsset's text: the first line names the columns, every other line is
/// one row of T, whose [CsvColumn] properties take the cells of the columns with their names. Rows
/// are keyed by the text of the column _keyField; Add throws on a repeated key.
/// </summary>
public class CsvData<T> where T : new()
{
    public IDictionary<string, T> RowMap { get; private set; }

    public CsvData(string _text, string _keyField)
    {
        RowMap = new Dictionary<string, T>();
        string[] lines = _text.Split('\n');
        string[] columnNames = lines[0].Trim('\r', '\uFEFF').Split(',');
        PropertyInfo[] columnProperties = new PropertyInfo[columnNames.Length];
        for (int i = 0; i < columnNames.Length; i++)
        {
            PropertyInfo property = typeof(T).GetProperty(columnNames[i]);
            if (property != null && property.IsDefined(typeof(CsvColumn), false))
            {
                columnProperties[i] = property;
            }
        }

        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            // Blank lines (the last one of the file, for example) hold no row.
            if (line.Trim().Length == 0)
            {
                continue;
            }
            string[] cells = line.Split(',');
            T row = new T();
            string key = string.Empty;
            for (int j = 0; j < columnNames.Length && j < cells.Length; j++)
            {
                if (columnNames[j] == _keyField)
                {
                    key = cells[j];
                }
                // An empty cell leaves the property at its default.
                if (columnProperties[j] != null && cells[j].Length > 0)
                {
                    columnProperties[j].SetValue(row, Convert.ChangeType(cells[j], columnProperties[j].PropertyType, CultureInfo.InvariantCulture), null);
                }
            }
            RowMap.Add(key, row);
        }
    }
}
