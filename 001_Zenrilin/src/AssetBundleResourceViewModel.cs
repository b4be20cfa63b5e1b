public class AssetBundleResourceViewModel {
    /// <summary>
    /// アセットバンドル名
    /// </summary>
    public string bundleName;
    /// <summary>
    /// 含まれるリソースのID
    /// </summary>
    public string[] resourceNames;
    /// <summary>
    /// サイズ
    /// </summary>
    public long size;
    /// <summary>
    /// キャッシュリビジョン
    /// </summary>
    public int revision;
	/// <summary>
	/// Expected CRC passed to LoadFromCacheOrDownload. A mismatch makes the request fail.
	/// </summary>
	public uint crc;
    /// <summary>
    /// プライオリティ
    /// </summary>
    public int priority;
}
