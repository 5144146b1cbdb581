/*
 * Process-wide cache of parsed OBJ models, keyed by file name. The first request for a name loads,
 * parses and closes the model; later requests return the same object. Assets loaded through the
 * model's handler are looked up under a Models folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using LORDETRA;
using LORDETRA.ObjReader;

namespace LORDETRA
{
    public class ModelCache
    {
        static private Dictionary<string, ObjModelReader> cache = new Dictionary<string, ObjModelReader>();

        public ModelCache()
        {
        }

        public static void Clear()
        {
            modMain.LogMessage("Clear Model Cache");
            cache.Clear();
        }
        public static ObjModelReader GetModel(string Filename)
        {
            ObjModelReader model = default(ObjModelReader);
            modMain.LogMessage("Model Requested: " + Filename);

            // Keys must match exactly, so two differently written paths to the same file load
            // separate copies.
            if (cache.ContainsKey(Filename))
            {
                modMain.LogMessage("Exists in Cache");
                model = cache[Filename];
            }
            else
            {
                modMain.LogMessage("Does not exist, loading");
                model = new ObjModelReader(modMain.GetAsset(Filename));
                model.AssetHandler = GetOBJAsset;
                model.DebugMode = false;
                model.parse();
                model.Close();
                modMain.LogMessage("Loaded");
                cache.Add(Filename, model);
            }
            return model;
        }

        private static Stream GetOBJAsset(string Filename)
        {
            // Example: "door.mtl" becomes "\Models\door.mtl" before it is passed to
            // modMain.GetAsset.
            Filename = "\\Models\\" + Filename;
            modMain.LogMessage("Loading OBJ asset... " + Filename);
            return modMain.GetAsset(Filename);
        }
    }
}
