namespace Zenrilin.Core.Logic
{
    /// <summary>
    /// キャラクターの定数
    /// </summary>
    public class CharacterConst
    {
        /// <summary>
        /// 職種1（CharacterMasterViewModel.JobType1）の素材キャラ。Same numbers as ZenrilinCode.JobType.
        /// </summary>
        public class JobType1
        {
            public const int Fusion = 81;     // 強化用キャラ
            public const int Evolution = 82;  // 進化用キャラ
            public const int Skill = 84;      // 能力覚醒
        }
    }
}
