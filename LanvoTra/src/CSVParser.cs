using System;

/// <summary>
/// Base of the table readers: splits a CSV text into rows and hands each row's fields to Parse.
/// The first line holds the column names and is skipped; blank lines are skipped.
/// </summary>
public abstract class CSVParser
{
    public abstract void Parse(string[] inputData, int a_iCount);

    /// <summary>
    /// Parses every data row in order; an exception from Parse (a repeated key, a bad number)
    /// stops the load there.
    /// </summary>
    public void Load(string a_Text)
    {
        string[] lines = a_Text.Replace("\r", "").Split('\n');
        int count = 0;

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                continue;
            }

            Parse(lines[i].Split(','), count++);
        }
    }
}
