/*
 * Reports whether imported data is present. DataIsImported is true only when both TMP_Distributors
 * and GJ_Commodity hold at least one row, and false when either table is empty.
 */
using System.Linq;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
	public class MenuViewModel
    {
        private IxvatecDatabase _db;
		public MenuViewModel()
        {
			_db = Injection.Database;
		}

        public bool DataIsImported()
        {
            return _db.Query<TMP_Distributors>("select TMP_DistributorsID from TMP_Distributors").Any()
                &&
                _db.Query<GJ_Commodity>("select GJ_CommodityID from GJ_Commodity").Any();

        }
    }
}
