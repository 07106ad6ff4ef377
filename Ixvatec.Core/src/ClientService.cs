/*
 * Reads and writes client records and client visits in the database taken from Injection.Database.
 * GetAll runs one SQL query that works out each client's debt from stored balances, operations and
 * payments, applies the LIKE filters and the sort, and maps the rows to list items. Get and Update
 * move fields between a client row and an edit model, and Add assigns the next id and default
 * flags. The visit methods store, list and delete visit rows, and GetValidRadius reads a
 * configured distance that falls back to 50.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    public class ClientService : IClientService
    {
        /// <summary>
        /// Set once in the constructor and used by every method.
        /// </summary>
        private IxvatecDatabase _db;

        public ClientService()
        {
            _db = Injection.Database;
        }
		
		public void Delete(int clientId)
        {
            _db.Delete<OMPClient>(clientId);
        }

        public List<ClientListItemModel> GetAll(ClientListFilterModel filter)
        {
            // Only word characters, dots, brackets, spaces and commas pass the check, so "c.UName,
            // c.UCode" is used as given. A value such as "c.UName;" or an empty one becomes
            // "c.UCode", because the text is appended to the SQL as it stands.
            var sortBy = string.IsNullOrWhiteSpace(filter.SortBy) || !Regex.IsMatch(filter.SortBy, @"^[\w\.\[\] ,]+$") ? "c.UCode" : filter.SortBy;

            List<ClientListItemModel> clients = new List<ClientListItemModel>();

            // CurrentDebt is stored balance + supplies − returns − incoming payments + outgoing
            // payments; for example 100 + 50 − 10 − 30 + 5 = 115. CurrentDistributorDebt uses the
            // same terms but starts from PPC_DistrClientDebt. Order totals are summed but not used
            // in either value. CanDelete is 1 only when the client has no operations and a
            // non-empty GUID. Clients listed in OMPClientsParameter are left out.
            string sql = $@"
				SELECT
				c.OMPClientsID AS ClientId,
				c.UCode AS IdentificationNumber,
				c.UName AS Name,		
                c.GUID as ClientGuid,
                c.Lat,
                c.Long,	
                c.DiscountPercent as DiscountPercent,	
				ifnull(c.[Current_balance],0) 
				+ ifnull(dept.FinalPrice_Supply,0)
				- ifnull(dept.FinalPrice_RMA,0) 
				- ifnull(pmt.Amount_Income,0)
				+ ifnull(pmt.Amount_Outcome,0)
				AS CurrentDebt,				
				ifnull(cl_de.Debt,0) 
				+ ifnull(dept.FinalPrice_Supply,0)
				- ifnull(dept.FinalPrice_RMA,0) 
				- ifnull(pmt.Amount_Income,0)
				+ ifnull(pmt.Amount_Outcome,0)
				AS CurrentDistributorDebt,
				c.UShortName AS  ShortName,
				c.URealAddress AS RealAddress,
				c.ULegalAddress AS LegalAddress,
				CASE WHEN ifnull(ops_all.OpCount,0) = 0 AND ifnull(c.GUID,'') <> '' THEN 1 ELSE 0 END AS CanDelete
				FROM OMPClient c
				LEFT JOIN PPC_DistrClientDebt cl_de on c.OMPClientsID = cl_de.OMPClientsID
				LEFT JOIN 
				(
				SELECT
				op_i.OMPClientsID,
				SUM(CASE WHEN op_i.[Operation_type] = 0 THEN da_i.[Final_price] ELSE 0 END) AS FinalPrice_Supply,
				SUM(CASE WHEN op_i.[Operation_type] = 1 THEN da_i.[Final_price] ELSE 0 END) AS FinalPrice_Order,
				SUM(CASE WHEN op_i.[Operation_type] = 2 THEN da_i.[Final_price] ELSE 0 END) AS FinalPrice_RMA				
				FROM PPC_OperationData da_i
				INNER JOIN PPC_Operation op_i ON da_i.PPC_OperationID = op_i.PPC_OperationID
				WHERE op_i.[Operation_type] IN (0,1,2) 
				GROUP BY op_i.OMPClientsID
				) dept ON c.OMPClientsID = dept.OMPClientsID
				LEFT JOIN 
				(
				SELECT
				p_i.OMPClientsID,
				SUM(CASE WHEN p_i.[Type] = 0 THEN p_i.[Amount] ELSE 0 END) AS Amount_Income,
				SUM(CASE WHEN p_i.[Type] = 1 THEN p_i.[Amount] ELSE 0 END) AS Amount_Outcome
				FROM PPC_Payments p_i								
				GROUP BY p_i.OMPClientsID
				) pmt ON c.OMPClientsID = pmt.OMPClientsID
				LEFT JOIN 
				(
					SELECT
				    ifnull(COUNT(op_i.OMPClientsID),0) AS OpCount,
					op_i.OMPClientsID
					FROM PPC_Operation op_i
					GROUP BY op_i.OMPClientsID
				) AS ops_all
				ON ops_all.OMPClientsID = c.OMPClientsID
				WHERE c.OMPClientsID NOT IN
				(SELECT cl_par.OMPClientsID FROM OMPClientsParameter cl_par) 
                And c.UCode LIKE ?
                And c.UShortName LIKE ?
                And c.UName LIKE ?";

            sql = sql + " ORDER BY " + sortBy;

            // Any exception leaves the list empty, so callers see no clients rather than an error.
            try
            {
				// The values are bound to the three LIKE placeholders in order: code, short name,
				// name.
				string code = filter.Code.ToQueryParam();
				string shortName = filter.ShortName.ToQueryParam();
				string name = filter.Name.ToQueryParam();
				
                clients = _db.Query<ClientListItemModel>(sql, code, shortName,name);
            }
            catch (Exception e)
            {
            }

            return clients;
        }

        /// <summary>
        /// Returns false when no client row has this id.
        /// </summary>
        public bool ClientWasAddedByDistributor(int clientId)
        {
            var client = _db.Query<OMPClient>($"select * from OMPClient where OMPClientsID = {clientId}").FirstOrDefault();

            if (client == null)
            {
                return false;
            }
            else
            {
                return client.ClientIsAddedByDistributor;
            }
        }

        /// <summary>
        /// The row is reloaded by id and both the plain fields and their U-prefixed copies are
        /// overwritten, with Code and UCode both taken from IdentificationNumber, so every column
        /// the list query reads gets the new values.
        /// </summary>
        public void Update(EditClientModel model)
        {
            var client = _db.Query<OMPClient>($"select * from OMPClient where OMPClientsID = {model.OMPClientsID}").FirstOrDefault();

            client.Code = model.IdentificationNumber;
            client.Comment = model.Comment;
            client.LegalAddress = model.LegalAddress;
            client.Name = model.Name;
            client.UCode = model.IdentificationNumber;
            client.UName = model.Name;
            client.ULegalAddress = model.LegalAddress;
            client.UShortName = model.ShortName;
            client.URealAddress = model.RealAddress;
            client.UComment = model.Comment;
            client.DiscountPercent = model.DiscountPercent;
            _db.Update(client);
        }

        /// <summary>
        /// IdentificationNumber is read from Code and the addresses and names from the U-prefixed
        /// columns. Returns null when the id is not found.
        /// </summary>
        public EditClientModel Get(int clientId)
        {
            var client = _db.Query<OMPClient>($"select * from OMPClient where OMPClientsID = {clientId}").FirstOrDefault();

            if (client != null)
            {
                return new EditClientModel()
                {
                    DiscountPercent = client.DiscountPercent,
                    Comment = client.Comment,
                    IdentificationNumber = client.Code,
                    LegalAddress = client.ULegalAddress,
                    Name = client.UName,
                    OMPClientsID = client.OMPClientsID,
                    RealAddress = client.URealAddress,
                    ShortName = client.UShortName
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The new id is one more than the largest existing id (41 gives 42) and is 1 when the
        /// query returns no row. It is computed before the insert rather than taken from the
        /// database.
        /// </summary>
        public int Add(AddClientModel model)
        {
            int newId = 1;
            var maxId = _db.Query<IntCont>("SELECT MAX(c.OMPClientsID) AS MAXID FROM OMPClient c");

            if(maxId != null && maxId.Count > 0 )
            { 
                newId = maxId.First().MAXID + 1;
            }

            Guid guid = Guid.NewGuid();
            // The first VAT type row is used. If that table is empty, OMPVatTypesID is left at its
            // default.
            OMPVatType vatType = _db.Query<OMPVatType>($"select * from OMPVatType").FirstOrDefault();
            OMPClient client = new OMPClient();
            client.ClientIsAddedByDistributor = true;
            client.OMPClientsID = newId;
            client.Code = model.IdentificationNumber;
            client.Comment = model.Comment;
            client.LegalAddress = model.LegalAddress;
            client.DiscountPercent = model.DiscountPercent;
            client.Name = model.Name;
            if (vatType != null)
            {
                client.OMPVatTypesID = vatType.OMPVatTypesID;
            }
            client.Resident = true;
            client.Customer = true;
            client.UCode = model.IdentificationNumber;
            client.UName = model.Name;
            client.ULegalAddress = model.LegalAddress;
            // ShortName passes through ReplaceIfNull with an empty string, unlike the other text
            // fields, which are copied as given.
            client.UShortName = model.ShortName.ReplaceIfNull(string.Empty);
            client.URealAddress = model.RealAddress;
            // A fresh GUID is set here, and the list query allows deletion only for clients with a
            // non-empty GUID and no operations.
            client.GUID = guid.ToString();
            client.UComment = model.Comment;
            // A failed insert returns -1, as the other services' saves do.
            try
            {
                _db.Insert(client);
            }
            catch (Exception e)
            {
                return -1;
            }

            return client.OMPClientsID;
        }

		/// <summary>
		/// Returns the name of a client that already uses this code, or null if there is none.
		/// Passing clientId excludes that client, so a client being edited does not match itself.
		/// </summary>
		public string IdentificationNumberExists(string number, int? clientId = null)
		{
			var excludeSql = clientId.HasValue?$"and OMPClientsID != {clientId}":"";
			
			var client = _db.Query<OMPClient>("select UName from OMPClient where UCode = ? "+excludeSql, number).FirstOrDefault();

			return client?.UName;
		}
		
		/// <summary>
		/// After the insert, the VisitId read from the inserted entity is copied back onto the
		/// caller's model.
		/// </summary>
		public void AddVisit(ClientVisitModel model)
		{
			ClientVisit visit = new ClientVisit()
			{
				ClientID = model.ClientID,
				ClientGUID = model.ClientGUID,
				ClientLAT = model.ClientLAT,
				ClientLONG = model.ClientLONG,
				IsValid = model.IsValid,
				UserLAT = model.UserLAT,
				UserLONG = model.UserLONG,
				VisitDate = model.VisitDate
			};
			
			_db.Insert(visit);
			model.VisitId = visit.VisitId;
		}
		
		/// <summary>
		/// Returns 50 when the config text does not parse as a double and when reading the config
		/// throws. Parsing uses the current culture's number format.
		/// </summary>
		public double? GetValidRadius()
		{
			try
			{
				var radiusText = _db.GetConfig("ValidRadiusMeters").Value;
				var isNumber = double.TryParse(radiusText, out var result);
				return isNumber? result : 50;
			}
			catch(Exception ex)
			{
				return 50;
			}			
		}

	    public void DeleteVisit(int visitId)
	    {
		    _db.Delete<ClientVisit>(visitId);
	    }

	    /// <summary>
	    /// The inner join leaves out visits whose ClientId matches no client row.
	    /// </summary>
	    public List<ClientVisitModel> GetVisits()
	    {
		    var sql = @"select
                                v.VisitId,
                                c.UCode AS IdentificationNumber,
                                c.UName as ClientName,
                                c.URealAddress AS RealAddress,
                                v.VisitDate
                          from ClientVisit as v
                          inner join OMPClient as c on c.OMPClientsID = v.ClientId";

		   return _db.Query<ClientVisitModel>(sql);
	    }
	}

    /// <summary>
    /// Holds the single MAXID column that Add reads. The SQL alias must match the property name for
    /// the value to be mapped.
    /// </summary>
    public class IntCont
    {
        public int MAXID { get; set; }
    }
}
