/// <summary>
/// ADXの音声情報。
/// </summary>
public abstract class CriSound : ICriSound
{
    /// <summary>
    /// 格納場所(サウンドフォルダからの相対文字列)
    /// </summary>
    protected string FilePath;

    /// <summary>
    /// Set only through SetAcbFileName; nothing in this class derives it from the cue sheet name,
    /// so it stays null until a caller sets it.
    /// </summary>
    protected string AcbFileName;

    protected string AwbFileName;

    /// <summary>
    /// Playback handle held for callers. SetPlayer stores it and GetPlayer returns it, with no
    /// check or reset in this class.
    /// </summary>
    protected CriAtomExPlayback Player;

    /// <summary>
    /// Cue sheet object that the accessor pair below stores and returns as-is; like the other
    /// fields, it is null until set.
    /// </summary>
    protected CriAtomCueSheet CriAtomCueSheet;

    /// <summary>
    /// Every subclass shown returns "sound" here and "me" from GetFolderPath, so only the cue sheet
    /// name tells sounds apart.
    /// </summary>
    public abstract string GetSoundFolder();

    /// <summary>
    /// CueSheetファイルがあるフォルダへのパス
    /// </summary>
    public abstract string GetFolderPath();

    /// <summary>
    /// Cueが指定できない場合のデフォルト名
    /// </summary>
    public abstract string GetCueName();

    /// <summary>
    /// ACBファイル名　※ @で始まるものではないので注意
    /// </summary>
    public abstract string GetCueSheetName();

    /// <summary>
    /// 登録時の名称
    /// </summary>
    public abstract string GetRegistryName();

    /// <summary>
    /// Empty and protected, so each concrete subclass sets IsStreaming and its own keys in its own
    /// constructor.
    /// </summary>
    protected CriSound()
    {}

    public string GetFilePath()
    {
        return FilePath;
    }

    public void SetFilePath(string filePath)
    {
        FilePath = filePath;
    }

    public string GetAcbFileName()
    {
        return AcbFileName;
    }

    public void SetAcbFileName(string acbFileName)
    {
        AcbFileName = acbFileName;
    }

    public string GetAwbFileName()
    {
        return AwbFileName;
    }

    public void SetAwbFileName(string awbFileName)
    {
        AwbFileName = awbFileName;
    }

    /// <summary>音源を持っているか？</summary>
    public bool HasFile { get; set; }

    /// <summary>ストリーミング時はtrue</summary>
    public bool IsStreaming { get; set; }

    public CriAtomExPlayback GetPlayer()
    {
        return Player;
    }

    public void SetPlayer(CriAtomExPlayback player)
    {
        Player = player;
    }

    public CriAtomCueSheet GetCriAtomCueSheet()
    {
        return CriAtomCueSheet;
    }

    public void SetCriAtomCueSheet(CriAtomCueSheet criAtomCueSheet)
    {
        CriAtomCueSheet = criAtomCueSheet;
    }
}
