// Stand-in for the game's server: the asset-bundle list and the bundles, blank placeholders for the missing art.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// The bundles of Data/assetbundles.json by bundle name, each as the body a GET of it answers:
        /// {"Assets":[{"Name":...,"Type":...}]}. An entry with a Table makes one bundle for each
        /// distinct, non-empty value that its Path selects in that table ("{0}" in Name is the value);
        /// an entry without one is a single bundle of that Name. A bundle holds one blank asset named
        /// after it, or one for each of its Suffixes, of its Type (Texture2D unless it says Sprite).
        /// </summary>
        private Dictionary<string, string> AssetBundleBodies()
        {
            var bodies = new Dictionary<string, string>();
            foreach (JObject entry in data.Table("assetbundles")["Bundles"])
            {
                string[] values = entry["Table"] == null
                    ? new[] { "" }
                    : data.Table((string)entry["Table"]).SelectTokens((string)entry["Path"]).Select(x => (string)x).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToArray();
                foreach (string value in values)
                {
                    string bundleName = string.Format((string)entry["Name"], value);
                    string[] suffixes = entry["Suffixes"] == null ? new[] { "" } : entry["Suffixes"].Select(x => (string)x).ToArray();
                    var assets = new JArray(suffixes.Select(x => new JObject { ["Name"] = bundleName + x, ["Type"] = (string)entry["Type"] ?? "Texture2D" }));
                    bodies[bundleName] = new JObject { ["Assets"] = assets }.ToString(Formatting.None);
                }
            }
            return bodies;
        }

        /// <summary>
        /// The versionedList.JSON the title downloads (the client's AssetBundleViewModel): the list's
        /// version, and for each bundle its name as its only resource name, the size of its body and
        /// the list's version as its revision, so every bundle is fetched under the same revision
        /// the loader asks for.
        /// </summary>
        private string AssetBundleList()
        {
            int versioned = (int)data.Table("assetbundles")["versioned"];
            var bundles = assetBundles.Select(x => new JObject
            {
                ["bundleName"] = x.Key,
                ["resourceNames"] = new JArray(x.Key),
                ["size"] = x.Value.Length,
                ["revision"] = versioned,
                ["crc"] = 0,
                ["priority"] = 0
            });
            return new JObject { ["versioned"] = versioned, ["AssetBundles"] = new JArray(bundles) }.ToString(Formatting.None);
        }
    }
}
