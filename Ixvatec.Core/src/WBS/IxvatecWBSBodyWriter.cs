/*
 * Builds the XML body of one waybill save from the local database. It reads the PPC_Operation row
 * and its lines for the id in WBIdentifier and writes one GOODS element per line, then the header
 * fields, all inside a single WAYBILL element. Each line's unit is matched by name against the
 * unit list passed in. The credentials supply only the seller id. Every value goes through Write,
 * so numbers and dates come out the same whatever the device culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Ixvatec.Core.Db;
using Ixvatec.Core.Models.DTOs;

namespace Ixvatec.Core.WBS
{
    /// <summary>
    /// Writes one operation's WAYBILL element as save_waybill takes it: the header from the
    /// operation's RS_* columns and client, GOODS_LIST from its lines. A line's unit is sent by the
    /// service's id when the service knows its name, otherwise as 99 with the name in UNIT_TXT.
    /// </summary>
    public class IxvatecWBSBodyWriter
    {
        private WBSCredentials _credentials;
        private WBIdentifier _id;
        private List<RSUnitTypeModel> _units;

        public IxvatecWBSBodyWriter(WBSCredentials credentials, WBIdentifier id, List<RSUnitTypeModel> units)
        {
            _credentials = credentials;
            _id = id;
            _units = units;
        }

        public void OnWriteBodyContents(XmlWriter w)
        {
            var db = Injection.Database;
            // First throws when no operation has this id, so the operation must already be stored.
            var op = db.Query<PPC_Operation>("select * from PPC_Operation where PPC_OperationID = ?", _id.Id).First();
            // When a line has no unit of its own, ifnull falls back to the product's unit. The
            // left join leaves SelectedUnitsName null when neither unit exists.
            var lines = db.Query<ProductListItemModel>(@"select c.UName as Name, c.UCode as Code, c.Excise_Number as ExciseId,
                c.OMPVatTypesID, u.UUnitName as SelectedUnitsName, d.Quantity as SelectedQuantity, d.Price as ItemPrice,
                d.Final_price as TotalPrice
                from PPC_OperationData d inner join GJ_Commodity c on c.GJ_CommodityID = d.GJ_CommodityID
                left join OM_StockUnits u on u.StockUnitsID = ifnull(d.StockUnitsID, c.StockUnitsID)
                where d.PPC_OperationID = ?", _id.Id);

            w.WriteStartElement("WAYBILL");
            w.WriteStartElement("GOODS_LIST");
            foreach (var line in lines)
            {
                // Names are compared trimmed and without regard to case, so " Box " matches "box".
                var unit = _units.FirstOrDefault(u => string.Equals(u.Name?.Trim(), line.SelectedUnitsName?.Trim(), StringComparison.OrdinalIgnoreCase));
                w.WriteStartElement("GOODS");
                Write(w, "ID", 0);
                Write(w, "W_NAME", line.Name);
                Write(w, "UNIT_ID", unit?.ID ?? ((int)RSUnitTypes.Other).ToString());
                Write(w, "UNIT_TXT", line.SelectedUnitsName);
                Write(w, "QUANTITY", line.SelectedQuantity);
                Write(w, "PRICE", line.ItemPrice);
                Write(w, "STATUS", 1);
                Write(w, "AMOUNT", line.TotalPrice);
                Write(w, "BAR_CODE", line.Code);
                Write(w, "A_ID", line.ExciseId ?? 0);
                // A product with no VAT type (VatType None) is sent with the default VAT type.
                Write(w, "VAT_TYPE", line.VatType == VatTypes.None ? (int)VatTypes.Default : (int)line.VatType);
                w.WriteEndElement();
            }
            w.WriteEndElement();

            // Written as 0 when the operation has no RS_WAYBILL_ID yet.
            Write(w, "ID", op.RS_WAYBILL_ID ?? 0);
            Write(w, "TYPE", (int)_id.Type);
            Write(w, "BUYER_TIN", op.ClientUCode);
            Write(w, "CHEK_BUYER_TIN", 1);
            Write(w, "BUYER_NAME", op.ClientUName);
            Write(w, "START_ADDRESS", op.RS_START_ADDRESS);
            Write(w, "END_ADDRESS", op.RS_END_ADDRESS);
            Write(w, "DRIVER_TIN", op.RS_DRIVER_PIN);
            // RS_DRIVER_ISRESIDENT holds the model's DriverIsForeigner.
            Write(w, "CHEK_DRIVER_TIN", op.RS_DRIVER_ISRESIDENT == true ? 0 : 1);
            Write(w, "DRIVER_NAME", op.RS_DRIVER_NAME);
            Write(w, "TRANSPORT_COAST", op.RS_TRANSPORT_COST ?? 0);
            Write(w, "RECEPTION_INFO", op.RS_PASSEDBY);
            Write(w, "RECEIVER_INFO", op.RS_RECEIVEDBY);
            Write(w, "DELIVERY_DATE", op.RS_DELIVERY_DATE);
            Write(w, "STATUS", _id.WaybillStatusId);
            Write(w, "SELER_UN_ID", _credentials.SellerUnId);
            Write(w, "PAR_ID", _id.ParentWaybillId);
            Write(w, "CAR_NUMBER", op.RS_CAR_NUMBER);
            Write(w, "BEGIN_DATE", op.RS_BEGIN_DATE);
            Write(w, "TRAN_COST_PAYER", op.RS_TRANSPORT_PAYER ?? 2);
            Write(w, "TRANS_ID", op.RS_TRANSPORT_MODE);
            Write(w, "TRANS_TXT", op.RS_OTHER_TRANSPORT);
            Write(w, "COMMENT", op.RS_COMMENT);
            w.WriteEndElement();
        }

        private static void Write(XmlWriter w, string name, object value)
        {
            // Dates use the sortable pattern with no time zone, and a nullable date that holds a
            // value matches the DateTime case too. Other values use the invariant culture, so 12.5
            // is written with a point on any device. A null value becomes an empty element.
            w.WriteElementString(name, value is DateTime date ? date.ToString("s") : Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }
}
