/*
 * Checks the cover's parental gate through the host. gate runs the host once, reads the three
 * number words that show prints, and maps them back to digits. Enter replays the same gate, types
 * digits, closes it, and checks that the gate is gone.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>The cover's parental gate, through the program as the host starts it.</summary>
[Collection("engine")]
public class LauncherTests
{
	/// <summary>
	/// Sets the destination URL, then prints the screen with the gate's words.
	/// </summary>
	const string Open = "send ValidationMenu SetDestinationURL https://example.org/app\nshow\n";

	// The gate's three words as `show` prints them, turned back into digits through the Brivirix sheet.
	static readonly Lazy<(string line, string[] digits)> gate = new Lazy<(string, string[])>(() =>
	{
		Tables.Load();
		string line = HostRun.Run(Open).Split('\n').Single(l => l.StartsWith("/ValidationMenu/numbersTexts: "));
		// Each word must match exactly one of number0 to number8 in the Brivirix sheet, or Single
		// throws.
		string[] digits = line.Substring(line.IndexOf(": ") + 2).Split(", ")
			.Select(w => Enumerable.Range(0, 9).Single(d => Language.Get("number" + d, "Brivirix") == w.Trim()).ToString()).ToArray();
		return (line, digits);
	});

	static string Enter(params string[] digits)
	{
		// Seed 0 makes each run show the same gate; the following assert checks this.
		string output = HostRun.Run(Open + string.Concat(digits.Select(d => "send ValidationMenu EnterValidationNumber " + d + "\n")) + "send ValidationMenu EndCloseMenu\nshow");
		Assert.Contains(gate.Value.line, output);
		Assert.DoesNotContain("/ValidationMenu/", output.Substring(output.LastIndexOf("== show")));
		return output;
	}

	[Fact]
	public void GateWithTheShownDigitsOpensTheLink()
	{
		string[] d = gate.Value.digits;
		Assert.Contains("open URL: https://example.org/app", Enter(d[0], d[1], d[2]));
	}

	[Fact]
	public void GateWithOneWrongDigitClosesWithoutOpening()
	{
		string[] d = gate.Value.digits;
		// (d + 1) % 9 keeps the wrong digit within 0–8; 8 becomes 0.
		Assert.DoesNotContain("open URL", Enter(d[0], ((int.Parse(d[1]) + 1) % 9).ToString(), d[2]));
	}
}
