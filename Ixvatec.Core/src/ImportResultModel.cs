/*
 * Outcome of one XML import, passed to Imported event subscribers.
 */
namespace Ixvatec.Core
{
    public class ImportResultModel
	{
		public bool Imported { get; set; }
		public string Question1 { get; set; }
		public string Question2 { get; set; }
		public string ErrorMessage { get; set; }
	}
}
