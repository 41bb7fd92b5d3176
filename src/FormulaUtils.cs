using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// The formula notation of the tables and the VariablesFormulas sheet, e.g. "{R<3>*a^2|4}":
/// + - * / ^, {top|bottom} fraction, R<x> and S<x> square roots, ( ) and [ ] brackets, π,
/// numbers and one-letter variables; "*" is drawn as a gap and side by side also multiplies.
/// Drawn only: "_" (subscript) and "=".
/// </summary>
public class FormulaUtils
{
	// The characters that FormulaLabel and FormulaLabelWidget take as tokens of their own.
	private const string specials = "RS<>()[]{|}*/+^_=";

	private string text;
	private int pos;
	private Dictionary<string, double> vars;

	/// <summary>
	/// Each special character becomes a token, the text between them one token; blanks are
	/// dropped unless keepBlanks. "cm^2" gives "cm", "^", "2".
	/// </summary>
	public List<string> GetTokensFromExpression(string expression, bool keepBlanks = false)
	{
		List<string> tokens = new List<string>();
		StringBuilder run = new StringBuilder();
		foreach (char c in expression)
		{
			if (specials.IndexOf(c) >= 0)
			{
				if (run.Length > 0)
					tokens.Add(run.ToString());
				run.Length = 0;
				tokens.Add(c.ToString());
			}
			else if (c != ' ' || keepBlanks)
				run.Append(c);
		}
		if (run.Length > 0)
			tokens.Add(run.ToString());
		return tokens;
	}

	/// <summary>
	/// The value of the formula for the variables' values: "{R<3>*a^2|4}" with a = 2 gives 1.732.
	/// </summary>
	public double Calculate(FormulaClass formula, Dictionary<string, double> values)
	{
		text = formula.expression.Replace(" ", string.Empty);
		pos = 0;
		vars = values;
		double result = sum();
		if (pos < text.Length)
			throw new FormatException("Unexpected '" + text[pos] + "' in " + text);
		return result;
	}

	private double sum()
	{
		double value = product();
		while (pos < text.Length && (text[pos] == '+' || text[pos] == '-'))
			value += text[pos++] == '+' ? product() : -product();
		return value;
	}

	private double product()
	{
		double value = power();
		while (pos < text.Length)
		{
			char c = text[pos];
			if (c == '*' || c == '/')
			{
				pos++;
				value = c == '*' ? value * power() : value / power();
			}
			else if (char.IsLetterOrDigit(c) || c == '.' || "([{".IndexOf(c) >= 0)
				value *= power();
			else
				break;
		}
		return value;
	}

	private double power()
	{
		if (text[pos] == '-')
		{
			pos++;
			return -power();
		}
		double value = primary();
		if (pos < text.Length && text[pos] == '^')
		{
			pos++;
			value = Math.Pow(value, power());
		}
		return value;
	}

	private double primary()
	{
		char c = text[pos++];
		if (char.IsDigit(c) || c == '.')
		{
			int start = pos - 1;
			while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
				pos++;
			return double.Parse(text.Substring(start, pos - start), CultureInfo.InvariantCulture);
		}
		if (c == 'π')
			return Math.PI;
		if (c == 'R' || c == 'S')
			return Math.Sqrt(enclosed('<', '>'));
		if (c == '(')
			return closed(')');
		if (c == '[')
			return closed(']');
		if (c == '{')
		{
			double top = closed('|');
			return top / closed('}');
		}
		if (char.IsLetter(c))
			return vars[c.ToString()];
		throw new FormatException("Unexpected '" + c + "' in " + text);
	}

	private double enclosed(char open, char close)
	{
		if (text[pos++] != open)
			throw new FormatException("Expected '" + open + "' in " + text);
		return closed(close);
	}

	private double closed(char close)
	{
		double value = sum();
		if (pos >= text.Length || text[pos++] != close)
			throw new FormatException("Expected '" + close + "' in " + text);
		return value;
	}
}
