/*
 * Holds three nullable integer settings and turns each into a flag that is true only when the
 * setting equals -1, so null or any other value gives false; CanChangeAnyPriceType needs both the
 * product and the operation flags.
 */
namespace Ixvatec.Core.Models
{
    public class PriceTypeConfigurationModel
    {
        public int? SetSingleCommodityPriceTypeChangeMode { get; set; }
        public int? SetOperationPriceTypeChangeMode { get; set; }
        public int? ChangeSalePriceTypeInCaseZeroPriceValue { get; set; }
        public bool ShouldChangeSalePriceTypeInCaseZeroPriceValue => ChangeSalePriceTypeInCaseZeroPriceValue?.Equals(-1) ?? false;


        public bool CanChangeProductPriceType => SetSingleCommodityPriceTypeChangeMode?.Equals(-1) ?? false;
        public bool CanChangeOperationPriceType => SetOperationPriceTypeChangeMode?.Equals(-1) ?? false;

        public bool CanChangeAnyPriceType => this.CanChangeProductPriceType && this.CanChangeOperationPriceType;

    }
}
