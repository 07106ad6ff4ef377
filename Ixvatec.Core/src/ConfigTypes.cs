using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvatec.Core
{
    /// <summary>
    /// A Config row as the screens and services read it.
    /// </summary>
    public class ConfigModel : Ixvatec.Core.Db.Config
    {
        /// <summary>
        /// Value read as bool (case-insensitive "true"; empty is false), as int (empty is null) or
        /// else as the string itself.
        /// </summary>
        public dynamic ConvertedValue(Type type)
        {
            if (type == typeof(bool))
            {
                return Value.ToBool();
            }
            if (type == typeof(int))
            {
                return int.TryParse(Value, out var number) ? number : (int?)null;
            }
            return Value;
        }
    }

    /// <summary>
    /// Every Config value by code, typed by its DataType, read afresh on each GetConfigAdapter call
    /// so that it follows every update.
    /// </summary>
    public class ConfigAdapter
    {
        public Dictionary<string, dynamic> Config { get; private set; }

        public static ConfigAdapter GetConfigAdapter()
        {
            var config = new Dictionary<string, dynamic>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in Injection.Database.Query<ConfigModel>("select * from Config"))
            {
                config[item.Code] = item.ConvertedValue(Type.GetType("System." + item.DataType) ?? typeof(string));
            }
            return new ConfigAdapter { Config = config };
        }
    }

    /// <summary>
    /// The rounding grades copied from Config at start and after each import; 2 until then.
    /// </summary>
    public static class ConfigValues
    {
        public static int PriceRoundGrade { get; set; } = 2;
        public static int AmountRoundGrade { get; set; } = 2;
    }

    public class ConfigService : IConfigService
    {
        private IxvatecDatabase _db;

        public ConfigService(IxvatecDatabase db)
        {
            _db = db ?? Injection.Database;
        }

        public ConfigModel Get(string code)
        {
            return _db.Query<ConfigModel>("select * from Config where lower(Code) = lower(?)", code).FirstOrDefault();
        }

        /// <summary>
        /// All settings, in the order they were seeded.
        /// </summary>
        public List<ConfigModel> GetAll()
        {
            return _db.Query<ConfigModel>("select * from Config order by ConfigId");
        }

        public void Update(ConfigModel model)
        {
            _db.Execute("update Config set Value = ? where ConfigId = ?", model.Value, model.ConfigId);
        }

        public void Update(string code, string value)
        {
            _db.Execute("update Config set Value = ? where lower(Code) = lower(?)", value, code);
        }
    }
}
