using System;

/// <summary>
/// Marks a property of a CSV row class as a column of the table; the property's name is the column's
/// name in the header line (see CsvData).
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class CsvColumn : Attribute
{
}
