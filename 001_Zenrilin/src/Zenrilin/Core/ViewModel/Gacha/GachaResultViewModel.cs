namespace Zenrilin.Core.ViewModel.Gacha
{
    /// <summary>
    /// ガチャ結果データ
    /// </summary>
    public class GachaResultViewModel
    {
        /// <summary>
        /// Result of one gacha run. PanelResults is used only by panel gacha.
        /// </summary>
        public GachaResultViewModel()
        {
        }

        /// <summary>
        /// ガチャ結果リスト
        /// </summary>
        public GachaResult[] GachaResults { get; set; }

        /// <summary>
        /// 結果テキスト
        /// </summary>
        public string ResultText { get; set; }

        /// <summary>
        /// パネルガチャ結果
        /// </summary>
        public PanelResult[] PanelResults { get; set; }
    }

    /// <summary>
    /// 各結果データ
    /// </summary>
    public class GachaResult
    {
        /// <summary>
        /// A single draw from the gacha.
        /// </summary>
        public GachaResult()
        {
        }

        /// <summary>
        /// 装備ID
        /// </summary>
        public long EquipId { get; set; }
        
        /// <summary>
        /// 新規入手かどうかのフラグ
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// ガチャ演出
        /// </summary>
        public int EffectId { get; set; }
    }

    /// <summary>
    /// A panel won in panel gacha.
    /// </summary>
    public class PanelResult
    {
        public PanelResult()
        {
        }

        /// <summary>
        /// パネル番号
        /// </summary>
        public int Number { get; set; }
    }
}
