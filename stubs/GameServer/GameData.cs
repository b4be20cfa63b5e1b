// Stand-in for the game's server: the master tables and the starting user, read from the Data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// Every Data/*.json file, kept by its name without extension ("characters", "user", ...). The
    /// rows use the property names of the client's view models, so a table is sent as it is.
    /// </summary>
    public class GameData
    {
        private readonly Dictionary<string, JToken> tables = new Dictionary<string, JToken>(StringComparer.OrdinalIgnoreCase);

        public GameData(string folder)
        {
            foreach (string path in Directory.GetFiles(folder, "*.json"))
            {
                tables[Path.GetFileNameWithoutExtension(path)] = JToken.Parse(File.ReadAllText(path), new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
            }
        }

        /// <summary>
        /// The Data folder beside the server's assembly.
        /// </summary>
        public static string DefaultFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(GameData).Assembly.Location), "Data"); }
        }

        /// <summary>
        /// A copy of a table, so a reply or a user never changes the loaded data.
        /// </summary>
        public JToken Table(string name)
        {
            return tables[name].DeepClone();
        }

        public JArray Rows(string name)
        {
            return (JArray)Table(name);
        }

        /// <summary>
        /// The first row whose key column has the value, or null.
        /// </summary>
        public JObject Find(string name, string key, long value)
        {
            return ((JArray)tables[name]).OfType<JObject>().Where(x => (long)x[key] == value).Select(x => (JObject)x.DeepClone()).FirstOrDefault();
        }
    }
}
