namespace Zenrilin.Core.ViewModel.Master
{
   /// <summary>
   /// One row of the experience table for each table id and level.
   /// </summary>
   public class CharacterExpMasterViewModel
    {
        public CharacterExpMasterViewModel()
        {
        }
        /// <summary>
        /// 経験値テーブルID
        /// </summary>
        public int  ExpTableId {get; set;}
        /// <summary>
        /// レベル
        /// </summary>
        public int  Level {get; set;}
        /// <summary>
        /// 必須経験値
        /// </summary>
        public long  LowerExp {get;set;}
        /// <summary>
        /// 次のレベルになるのに必要な量
        /// </summary>
        public long UpperExp { get; set; }
    }
}
