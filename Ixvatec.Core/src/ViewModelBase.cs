/*
 * Base for view models. Async starts true, so work such as ImportViewModel's import runs on a
 * background task.
 */
using Ixvatec.Core.Models;

namespace Ixvatec.Core
{
	public abstract class ViewModelBase
	{
		protected bool Async { get; set; }
		public PriceTypeConfigurationModel PriceTypeConfiguration { get; set; }

		public ViewModelBase()
		{
			Async = true;
		}
	}
}
