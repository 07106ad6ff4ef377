/*
 * Sets up access to the waybill web service. GetWaybillService creates a WayBills client whose URL
 * comes from the WaybillServiceEndPointAddress config key and whose Timeout is set just below
 * Int32.MaxValue. CreateBasicHttp builds a transport-secured binding named WayBillsSoap, with
 * buffer and message limits at int.MaxValue and 30-second send, open and receive timeouts.
 */
using System;
using Newtonsoft.Json;
using System.ServiceModel;
using Ixvatec.Core.ge.rs.services;

namespace Ixvatec.Core
{
    public class RS
    {


        public static WayBills GetWaybillService()
        {
            var waybillService = new WayBills() { Url = ConfigAdapter.GetConfigAdapter().Config["WaybillServiceEndPointAddress"] };
            waybillService.Timeout = Int32.MaxValue - 1;
            return waybillService;
        }

        public static BasicHttpBinding CreateBasicHttp()
        {
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
            binding.Name = "WayBillsSoap";
            binding.MaxBufferSize = Int32.MaxValue;
            binding.MaxReceivedMessageSize = int.MaxValue;
            TimeSpan timeout = new TimeSpan(0, 0, 30);
            binding.SendTimeout = timeout;
            binding.OpenTimeout = timeout;
            binding.ReceiveTimeout = timeout;
            return binding;
        }
    }
}
