namespace TelraDor
{
	/// <summary>
	/// The program's start; the parameters are read through ParamStr and ParamCount.
	/// </summary>
	internal static class Program
	{
		private static void Main()
		{
			Units.TelraDor.Run();
		}
	}
}
