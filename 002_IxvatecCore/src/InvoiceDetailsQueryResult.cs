using Ixvatec.Core;
using Ixvatec.Core.Db;
using Ixvatec.Core.Classes;

namespace Ixvatec.Core
{
    /// <summary>
    /// Result type with no members.
    /// </summary>
    public class InvoiceDetailsQueryResult
    {
    }
}
