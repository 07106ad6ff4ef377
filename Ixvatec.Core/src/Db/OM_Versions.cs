/*
 * Defines a sqlite-net row describing a version, with a Name, nullable Major, Minor and Revision,
 * a double Priority and a caller-supplied VersionsId key.
 */
using SQLite;
using Android.Runtime;

namespace Ixvatec.Core.Db
{
    [Preserve(AllMembers = true)]
    public class OM_Versions
    {
        [PrimaryKey]
        public int VersionsId { get; set; }
        public bool? AdministrativeInstallation { get; set; }
        public int? Major { get; set; }
        public int? Minor { get; set; }
        public string Name { get; set; }
        public double? Priority { get; set; }
        public int? Revision { get; set; }
        public string VBAProjectName { get; set; }
    }
}
