/*
 * Models the bundle list: a version number plus one entry per bundle, with lookups by bundle name
 * or by a resource name a bundle contains. A new instance has version 0 and an empty array. Each
 * accessor treats a null AssetBundles array as an empty list.
 */
using System.Linq;

public class AssetBundleViewModel {

	public int versioned;

	public AssetBundleResourceViewModel[] AssetBundles;
	
	public AssetBundleViewModel () {
		versioned = 0;
		AssetBundles = new AssetBundleResourceViewModel[0];
	}

	public int GetListVersion () {
		return versioned;
	}

	/// <summary>
	/// キャッシュBundl名の一覧を返す
	/// </summary>
	/// <returns></returns>
	public string[] GetAssetBundleNames () {
		if (AssetBundles == null) {
			return new string[0];
		}
		return AssetBundles.Select (x => x.bundleName).ToArray();
		
	}
	/// <summary>
	/// リソースビューモデルの一覧を返す。
	/// </summary>
	/// <returns></returns>
	public AssetBundleResourceViewModel[] GetResources() {
		if (AssetBundles == null) {
			return new AssetBundleResourceViewModel[0];
		}
		// ToArray returns a new array, so callers can reorder it without changing AssetBundles.
		return AssetBundles.ToArray();
	}

	public AssetBundleResourceViewModel GetResourceByResourceName (string resourceName) {
		if (AssetBundles == null) {
			return null;
		}
		// Returns the first bundle whose resourceNames contain the name, or null when no bundle
		// does.
		return AssetBundles.FirstOrDefault (x=>x.resourceNames.Contains (resourceName));
	}
	public AssetBundleResourceViewModel GetResourceByBundleName (string bundleName) {
		if (AssetBundles == null) {
			return null;
		}
		// Matches the bundle name exactly and returns the first match, or null when no bundle
		// matches.
		return AssetBundles.FirstOrDefault (x=>x.bundleName == bundleName);
	}
}
