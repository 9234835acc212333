/*
 * Gives Error values readable descriptions by turning underscores into spaces.
 */
namespace AddIn
{
	public static class ErrorExt
	{
		public static string GetDescription(this Error error) => error.ToString().Replace("_", " ");
	}
}
