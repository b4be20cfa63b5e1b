/*
 * Describes a panel gacha as nested arrays: the gacha holds sheets, each sheet holds panels, and
 * each panel holds reward entries of item category, id and count. Top-level fields carry detail
 * and caution URLs, a notice, a limited-time bonus type and window, currency type, price, execute
 * count and the current sheet number.
 */
namespace Zenrilin.Core.ViewModel.Gacha
{
    public class PanelGachaViewModel
    {
        public string GachaDetailUrl;
        public string CautionUrl;
        public string Notice;

        public int LimitedTimeBonusType;
        public System.DateTime LimitedTimeBonusFromDate;
        public System.DateTime LimitedTimeBonusToDate;

        public int CurrentSheetNumber;
        public int CurrencyType;
        public int Price;
        public int ExecuteNum;

        public PanelGachaSheetViewModel[] PanelGachaSheetViewModels;
    }

    public class PanelGachaSheetViewModel
    {
        public int SheetNumber;
        public int SheetType;
        public int SheetStatus;

        public PanelGachaContentViewModel[] PanelGachaContentViewModels;
    }

    public class PanelGachaContentViewModel
    {
        public int PanelNumber;
        public string PanelImageUrl;
        public PanelGachaRewardViewModel[] PanelGachaRewardViewModels;
        public string ItemName;
        public bool IsAcquired;
    }

    public class PanelGachaRewardViewModel
    {
        public int ItemCategory;
        public int ItemId;
        public int ItemNum;
    }
}
