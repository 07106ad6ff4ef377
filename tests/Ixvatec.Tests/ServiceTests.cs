using System;
using System.Linq;
using Ixvatec.Core;
using Ixvatec.Core.Db;
using Ixvatec.Core.Models.DTOs;
using Xunit;
using static Ixvatec.Tests.ImportExportTests;

namespace Ixvatec.Tests
{
    /// <summary>
    /// The services as the screens call them, on the imported sample.
    /// </summary>
    public class ServiceTests : CoreTest
    {
        public ServiceTests()
        {
            ImportSample();
        }

        static double Balance(int productId)
        {
            return Injection.Database.Table<PPC_Balances>().Single(b => b.GJ_CommodityID == productId).Balance.Value;
        }

        [Fact]
        public void SalesLowerTheStockReturnsRaiseItAndDeletesUndoThem()
        {
            var invoices = Injection.GetInvoiceService();
            var invoiceId = invoices.SaveInvoice(NewInvoice(1), new[] { Line(1, 2, 18m, unitId: 2, measure: 12), Line(3, 1, 10m) }.ToList());

            Assert.True(invoiceId > 0);
            Assert.Equal(96, Balance(1));
            Assert.Equal(invoiceId, invoices.GetAll(new InvoiceListFilterModel { StartDate = DateTime.Today }).Single().InvoiceId);

            var onHand = Injection.GetProductService().GetAll(new QuantityOnHandFilterModel()).Single(p => p.ProductId == 1);
            Assert.Equal(120m, onHand.StartingBalance);
            Assert.Equal(24m, onHand.Sold);
            Assert.Equal(96m, onHand.CurrentBalance);
            Assert.Equal(1, onHand.SoldCount);

            var check = Injection.GetProductService().CheckQuantityAvalability(0, new[] { Line(2, 31, 2.4m) }.ToList());
            Assert.False(check.Available);

            var rmaId = Injection.GetRMAService().SaveRMA(new RMAClientModel { ClientId = 1, ClientName = "შპს ნიკორა", DocumentNumber = "3/PD7", Date = DateTime.Now }, new[] { Line(1, 5, 1.5m) }.ToList());
            Assert.True(rmaId > 0);
            Assert.Equal(101, Balance(1));

            invoices.Delete(invoiceId);
            Assert.Equal(125, Balance(1));
        }

        [Fact]
        public void ANewTaxInvoiceTakesItsTypeAndSellerFromTheSettings()
        {
            Injection.GetConfigService().Update("SellerCode", "205000100");
            var invoiceId = Injection.GetInvoiceService().SaveInvoice(NewInvoice(1), new[] { Line(1, 10, 1.5m) }.ToList());

            var invoice = Injection.GetInvoiceService().GetInvoiceTemplate(invoiceId);

            Assert.Equal(InvoiceType.Shipping, invoice.InvoiceType);
            Assert.Equal("205000100", invoice.TIN_SELLER);
            Assert.Equal("404000001", invoice.TIN_BUYER);
            Assert.Equal(14.25m, invoice.AMOUNT_FULL);
        }

        [Fact]
        public void ClientsAndVisitsAreAddedChangedAndDeleted()
        {
            var clients = Injection.GetClientService();
            var id = clients.Add(new AddClientModel { IdentificationNumber = "01001000001", Name = "ახალი კლიენტი", DiscountPercent = 3 });

            Assert.Equal("ახალი კლიენტი", clients.IdentificationNumberExists("01001000001"));
            Assert.Null(clients.IdentificationNumberExists("01001000001", id));
            Assert.True(clients.ClientWasAddedByDistributor(id));
            Assert.False(clients.ClientWasAddedByDistributor(1));

            var client = clients.Get(id);
            client.Name = "შეცვლილი კლიენტი";
            clients.Update(client);
            Assert.Equal("შეცვლილი კლიენტი", clients.GetAll(new ClientListFilterModel { Code = "01001" }).Single().Name);

            clients.AddVisit(new ClientVisitModel { ClientID = 1, VisitDate = DateTime.Now, IsValid = true, UserLAT = 41.7151, UserLONG = 44.8271 });
            var visit = clients.GetVisits().Single();
            Assert.Equal("შპს ნიკორა", visit.ClientName);
            clients.DeleteVisit(visit.VisitId);
            Assert.Empty(clients.GetVisits());

            clients.Delete(id);
            Assert.Null(clients.Get(id));
        }
    }
}
