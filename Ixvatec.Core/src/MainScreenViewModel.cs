/*
 * Loads the distributor name for the main screen from TMP_Distributors, using the database from
 * Injection.Database. It sets DistributorName before raising DistributorNamePopulated, so handlers
 * may read either the event argument or the property. When the table has no rows, the name becomes
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
	public class MainScreenViewModel
	{
		private IxvatecDatabase _db;

		public string DistributorName { get; set; }

		public event EventHandler<string> DistributorNamePopulated;
		public MainScreenViewModel()
		{
			
			_db = Injection.Database;
		}
        public void PopulateDistributorName()
        {
            List<TMP_Distributors> distributors = _db.Query<TMP_Distributors>("select * from TMP_Distributors");
			if (distributors != null && distributors.Count > 0)
			{
                DistributorName = distributors.FirstOrDefault().UName;
			}
			else
			{
				DistributorName = string.Empty;
			}

            DistributorNamePopulated?.Invoke(this,DistributorName);
        }
	}
}
