/// <summary>
/// An item granted as a login bonus.
/// </summary>
public class LoginItemViewModel
    {
        //コンストラクタ
		public LoginItemViewModel()
		{
		}

        /// <summary>
        /// アイテムカテゴリー
        /// </summary>
		public int ItemCategory {get;set;}

        /// <summary>
        /// アイテムID
        /// </summary>
        public int ItemId { get; set; }

        /// <summary>
        /// アイテム数
        /// </summary>
        public int ItemNum { get; set; }     
    }
