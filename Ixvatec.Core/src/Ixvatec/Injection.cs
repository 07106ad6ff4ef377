/*
 * Static access point for shared objects and service instances. Database and Firebase are plain
 * settable properties and stay null until something assigns them. WebApiService is created on
 * first read and then reused, so every caller shares its AccessToken and HttpClient. Each Get
 * method, in contrast, builds a new service object on every call.
 */
using BusTracker.Core.Services;
using Ixvatec.Core;
using Ixvatec.Core.Services;

namespace Ixvatec
{
    public static class Injection
    {
        public static IxvatecDatabase Database { get; set; }

        public static IFirebaseCrashHandler Firebase { get; set; }

        static WebApiService api;
        public static WebApiService WebApiService
        {
            get
            {
                if (api == null)
                {
                    api = new WebApiService();
                }
                return api;
            }
        }

        /// <summary>
        /// No context is passed, so the provider falls back to Application.Context.
        /// </summary>
        public static SharedPreferencesProvider GetSharedPreferencesProvider()
        {
            return new SharedPreferencesProvider();
        }

        public static IImportExportService GetImportExportService()
        {
            return new ImportExportService();
        }

        public static IInvoiceService GetInvoiceService()
        {
            return new InvoiceService();
        }

        public static IOrderService GetOrderService()
        {
            return new OrderService();
        }

        public static IRMAService GetRMAService()
        {
            return new RMAService();
        }

        public static IPaymentService GetPaymentService()
        {
            return new PaymentService();
        }

        public static IProductService GetProductService()
        {
            return new ProductService();
        }

        public static IClientService GetClientService()
        {
            return new ClientService();
        }

        public static IConfigService GetConfigService()
        {
            return new ConfigService(null);
        }
    }
}
