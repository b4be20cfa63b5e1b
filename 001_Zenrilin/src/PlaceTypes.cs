/// <summary>
/// バナー表示場所（BannerViewModel.PlaceType）。Same numbers as ZenrilinCode.BannerPlaceType.
/// </summary>
public enum PlaceTypes
{
    HomeScene = 3,       // ホームイベント上
    CharacterScene = 6,  // ホームイベント下
}
