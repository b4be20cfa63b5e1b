/// <summary>
/// Describes where a CRI ADX2 sound's ACB and AWB files live, and its cue sheet and cue names.
/// </summary>
public interface ICriSound
{
    string GetSoundFolder();    // フォルダ作成
    string GetFolderPath();     // フォルダのパス(HasFile == true で有効) 
    string GetFilePath();       // ファイルのパス( HasFile == false で有効)
    string GetAcbFileName();    // ファイル名(HasFile == true で有効)
    string GetAwbFileName();    // ファイル名(HasFile == true で有効)
    
    /// <summary>
    /// This flag decides which path getters are valid: the folder, ACB and AWB getters when true,
    /// GetFilePath when false.
    /// </summary>
    bool HasFile { get; set; }  // ファイルがある(ACB ) / ない（CueSheetだけ）
    bool IsStreaming { get; set; }// awbを使っているか
    CriAtomExPlayback GetPlayer(); // プレイヤーを取得

    CriAtomCueSheet GetCriAtomCueSheet();
    string GetRegistryName();
    string GetCueSheetName();
    string GetCueName();
}
