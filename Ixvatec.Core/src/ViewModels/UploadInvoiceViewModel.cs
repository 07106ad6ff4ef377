/*
 * Sends invoices for one operation to a remote invoice service and keeps the local database in
 * step with the server's copy. Authorize posts the configured credentials and stores the returned
 * token and expiry on the shared WebApiService. SaveInvoice always authorizes first, while
 * ActivateInvoice does so only when the service asks for a new token. Both serialize the invoice
 * through CreateInvoiceRequest, post it, and hand the response to GetInvoice. GetInvoice fetches
 * the server's version and upserts it locally, falling back to UpdateInvoiceInDB, and can also
 * export a JSON copy.
 */
using BusTracker.Core.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Ixvatec.Core;
using Ixvatec.Core.Models.DTOs;

namespace Ixvatec.Core.ViewModels
{
    public class UploadInvoiceViewModel : ViewModelBase
    {
        WebApiService api;
        IxvatecDatabase db;
        /// <summary>
        /// Set by GetInvoice only when the JSON export setting is on; otherwise it keeps its
        /// previous value.
        /// </summary>
        public string invoiceFilePath { get; set; }
        public string ExportDirectory { get; private set; }
        IConfigService config;
        IInvoiceService invoiceService;
        /// <summary>
        /// Copied into PPC_OperationID of each invoice this view model stores, linking local rows
        /// to the operation.
        /// </summary>
        int invoiceOperationId;
        public Invoice Model { get; set; }

        public UploadInvoiceViewModel(int invoiceOperationId, string exportPath)
        {
            api = Injection.WebApiService;
            db = Injection.Database;
            config = Injection.GetConfigService();
            invoiceService = Injection.GetInvoiceService();
            this.invoiceOperationId = invoiceOperationId;
            this.ExportDirectory = exportPath;

        }

        public void GetInvoiceTemplate()
        {
            this.Model = this.invoiceService.GetInvoiceTemplate(this.invoiceOperationId);
        }

        public Status Authorize()
        {
            string u = config.Get("WaybillServiceUser").Value;
            string p = config.Get("WaybillServicePassword").Value;

            if (u != null && p != null)
            {

                // Serialize our concrete class into a JSON String

                var AuthInfo = new Authentication() { Username = config.Get("WaybillServiceUser").Value, Password = config.Get("WaybillServicePassword").Value };

                var stringPayload = JsonConvert.SerializeObject(AuthInfo);

                var result = api.Post<AuthenticationResponse>(config.Get("InvoiceServiceEndPointAddress").Value + "Users/Authenticate", stringPayload);

                if (result.Success)
                {
                    api.AccessToken = result.Data.AccessToken;
                    // Expiry is now plus ExpiresIn seconds; for example, 3600 gives a token valid
                    // for one hour.
                    api.AccessTokenExpirationDate = DateTime.Now.AddSeconds(result.Data.ExpiresIn);
                    return result.Status;
                }
            }
            // Reached when either credential is null or the authentication post fails; the
            // negative Id makes callers stop at their Id < 0 checks.
            return new Status() { Id = -999, Text = "პარამეტრებში სერვისის მომხმარებელი არასწორედ არის მითითებული" };

        }

        public Status SaveInvoice(Invoice invoice)
        {
            invoice.PPC_OperationID = invoiceOperationId;
            var authResult = Authorize();

            if (authResult.Id < 0) return authResult;

            // An ID of 0 marks an invoice the server has not stored yet, so it gets today's
            // operation date and starting seller and buyer actions.
            if (invoice.ID == 0)
            {
                invoice.OPERATION_DATE = DateTime.Now;
                invoice.BuyerAction = BuyerAction.Pending;
                invoice.SellerAction = SellerAction.Saved;
            }

            invoice.INV_CATEGORY = 1;

            var stringPayload = CreateInvoiceRequest(invoice);

            var response = api.Post<SaveInvoiceResponse>(config.Get("InvoiceServiceEndPointAddress").Value + "Invoice/SaveInvoice", stringPayload);



            return GetInvoice(response, invoice);
        }

        public Status ActivateInvoice(Invoice invoice)
        {
            // The SaveInvoice branch below authorizes again on its own, so this check mainly
            // guards the later activation posts.
            if (api.ShouldUpdateAccessToken)
            {
                var authResult = Authorize();

                if (authResult.Id < 0) return authResult;
            }

            // Because nulls are omitted from the payload, USER_ROLE is not sent at all.
            invoice.USER_ROLE = null;
            BaseApiResponse<SaveInvoiceResponse> response;
            // An invoice that was never sent is saved first to get a server ID; any non-zero save
            // status, including auth errors, stops here.
            if (invoice.SellerAction == SellerAction.None || invoice.SellerAction == SellerAction.Saved)
            {
                var saveResult = SaveInvoice(invoice);
                if (saveResult.Id != 0)
                    return saveResult;



                // Only the ID is set; value-type fields still serialize with their defaults, and a
                // fresh TransactionId is attached because BuyerAction is None.
                var request = CreateInvoiceRequest(new Invoice { ID = invoice.ID });

                response = api.Post<SaveInvoiceResponse>(config.Get("InvoiceServiceEndPointAddress").Value + "Invoice/ActivateInvoice", request);
                return GetInvoice(response, invoice);
            }

            // A correction is sent as a new invoice pointing back to the old one; GetInvoice later
            // removes the old local row.
            if (invoice.CORRECT_REASON_ID != null)
            {
                invoice.PREV_CORRECTION_ID = invoice.ID;
                invoice.ID = 0;
            }

            var stringPayload = CreateInvoiceRequest(invoice);

            response = api.Post<SaveInvoiceResponse>(config.Get("InvoiceServiceEndPointAddress").Value + "Invoice/ActivateInvoice", stringPayload);

            return GetInvoice(response, invoice);
        }

        /// <summary>
        /// A failed response returns its status with nothing stored; a missing PARENT_ID is sent as
        /// 0.
        /// </summary>
        public Status GetInvoice(BaseApiResponse<SaveInvoiceResponse> response, Invoice invoice)
        {


            if (!response.Success) return response.Status;

            invoice.ID = response.Data.InvoiceId;

            var json = JsonConvert.SerializeObject(new GetInvoiceRequest() { InvoiceId = response.Data.InvoiceId, ParentInvoiceId = invoice.PARENT_ID.GetValueOrDefault() });

            var invoiceDetailsResponse = api.Post<GetInvoiceResponse>(config.Get("InvoiceServiceEndPointAddress").Value + "Invoice/GetInvoice", json);

            if (invoiceDetailsResponse.Success && invoiceDetailsResponse.Data != null)
            {
                var updatedInvoice = invoiceDetailsResponse.Data.INVOICE;
                // Deletes the superseded row so only the newest correction of the invoice stays in
                // the local table.
                if (updatedInvoice.PREV_CORRECTION_ID != null)
                {
                    db.Delete<Invoice>(updatedInvoice.PREV_CORRECTION_ID);
                }
                // PPC_OperationID is JSON-ignored, so the server copy arrives with 0 and must be
                // re-linked before storing.
                updatedInvoice.PPC_OperationID = invoiceOperationId;
                db.InsertOrReplace(updatedInvoice);
            }
            else
            {
                // Keeps the local object, patched with the server's ID, number and actions.
                UpdateInvoiceInDB(response, invoice);
            }

            // Export errors are swallowed so that a file problem cannot change the status returned
            // to the caller.
            try
            {
                if (config.Get("SaveInvoiceJson").Value.ToBool())
                {
                    JsonSerializerSettings settings = new JsonSerializerSettings
                    {
                        DateFormatString = "dd-MM-yyyy HH:mm:ss",
                        NullValueHandling = NullValueHandling.Ignore,
                        Formatting = Formatting.Indented
                    };
                    string invoiceJson = JsonConvert.SerializeObject(invoice, settings);
                    invoiceFilePath = System.IO.Path.Combine(ExportDirectory, $"საგადასახადო_დოკუმენტი_{invoice.ID}.txt");
                    System.IO.File.WriteAllText(invoiceFilePath, invoiceJson);
                }
            }
            catch (Exception)
            {

            }
            this.invoiceService.SaveLastInvoiceDetails(this.invoiceOperationId);

            return response.Status;
        }

        /// <summary>
        /// Changes the passed invoice itself: BuyerAction becomes Pending, so a later call on the
        /// same object gets a null TransactionId; dates use day-month-year format and null fields
        /// are omitted.
        /// </summary>
        private string CreateInvoiceRequest(Invoice invoice)
        {
            var saveInvoiceRequest = new SaveInvoiceRequest() { Invoice = invoice };
            saveInvoiceRequest.TransactionId = invoice.BuyerAction == BuyerAction.None ? Guid.NewGuid().ToString() : null;
            saveInvoiceRequest.Invoice.BuyerAction = BuyerAction.Pending;
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                DateFormatString = "dd-MM-yyyy HH:mm:ss",
                NullValueHandling = NullValueHandling.Ignore,
                Formatting = Formatting.Indented
            };

            return JsonConvert.SerializeObject(saveInvoiceRequest, settings);
        }

        void UpdateInvoiceInDB(BaseApiResponse<SaveInvoiceResponse> response, Invoice invoice)
        {
            if (response.Success)
            {
                invoice.ID = response.Data.InvoiceId;
                invoice.INV_NUMBER = response.Data.InvoiceNumber;
                invoice.SELLER_ACTION = response.Data.SellerAction;
                invoice.BUYER_ACTION = response.Data.BuyerAction;

                db.InsertOrReplace(invoice);
            }
        }


    }
}
