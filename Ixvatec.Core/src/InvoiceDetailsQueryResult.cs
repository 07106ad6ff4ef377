/*
 * Declares an empty class with no members, so it carries no data or behavior.
 */
using Ixvatec.Core;
using Ixvatec.Core.Db;

namespace Ixvatec.Core
{
    public class InvoiceDetailsQueryResult
    {
    }
}
