using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads one table of Resources at a time: a header row, the row key in the first cell, cells
/// split at ',' with "..." around a cell that holds a comma ("" inside for a quote).
/// </summary>
public class MatrixParserCSV
{
	private static MatrixParserCSV _instance;

	public static MatrixParserCSV Instance
	{
		get
		{
			if (_instance == null)
				_instance = new MatrixParserCSV();
			return _instance;
		}
	}

	private List<string> columns = new List<string>();
	private List<string> rows = new List<string>();
	private Dictionary<string, List<string>> values = new Dictionary<string, List<string>>();

	/// <summary>
	/// The bare table name ("Faces"); setting it loads that table and makes it the current one.
	/// Rows shorter than the header are padded with empty cells.
	/// </summary>
	public string file
	{
		set
		{
			List<List<string>> lines = parse(Resources.Load<TextAsset>(value).text);
			columns = lines[0].GetRange(1, lines[0].Count - 1);
			rows = new List<string>();
			values = new Dictionary<string, List<string>>();
			for (int i = 1; i < lines.Count; i++)
			{
				List<string> cells = lines[i].GetRange(1, lines[i].Count - 1);
				while (cells.Count < columns.Count)
					cells.Add(string.Empty);
				rows.Add(lines[i][0]);
				values[lines[i][0]] = cells;
			}
		}
	}

	/// <summary>The first cell of every row after the header, in file order.</summary>
	public List<string> getRowsKeys()
	{
		return rows;
	}

	/// <summary>The header cells after the corner cell, in order.</summary>
	public List<string> getColumsKeys()
	{
		return columns;
	}

	/// <summary>The cells of that row after its key, empty ones as "".</summary>
	public List<string> getValuesFromRow(string key)
	{
		return values[key];
	}

	public string getValue(string rowKey, string columnKey)
	{
		return values[rowKey][columns.IndexOf(columnKey)];
	}

	/// <summary>Splits the text into lines of cells; blank lines are skipped.</summary>
	private static List<List<string>> parse(string text)
	{
		List<List<string>> lines = new List<List<string>>();
		List<string> line = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false, lineHasText = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
					cell.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"')
					cell.Append(text[++i]);
				else
					quoted = false;
			}
			else if (c == '"')
				quoted = lineHasText = true;
			else if (c == ',')
			{
				line.Add(cell.ToString());
				cell.Length = 0;
				lineHasText = true;
			}
			else if (c == '\n')
			{
				if (lineHasText || cell.Length > 0)
				{
					line.Add(cell.ToString());
					lines.Add(line);
				}
				line = new List<string>();
				cell.Length = 0;
				lineHasText = false;
			}
			else if (c != '\r' && c != '\uFEFF')
				cell.Append(c);
		}
		if (lineHasText || cell.Length > 0)
		{
			line.Add(cell.ToString());
			lines.Add(line);
		}
		return lines;
	}
}
