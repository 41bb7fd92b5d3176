/// <summary>
/// A formula in the data's notation, as FormulaUtils.Calculate takes it.
/// </summary>
public class FormulaClass
{
	public string expression;

	public FormulaClass(string expression)
	{
		this.expression = expression;
	}
}
