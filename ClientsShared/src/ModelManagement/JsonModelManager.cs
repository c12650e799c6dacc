/*
 * Keeps a configuration object of type T in memory and persists it as indented JSON in a file
 * under ModelPaths.DirectoryConfigurations. JsonModelManager owns the Value. Load replaces Value
 * with what JsonOperations reads from disk, and if nothing usable is read it falls back to a fresh
 * default and writes that out. TrySave serializes Value, copies any existing file to a ".bak"
 * sibling, then overwrites the file. Failures are logged and reported as null or false rather than
 * thrown.
 */
using System;
using System.IO;
using System.Text.Json;
using Fennotor;

namespace ClientsShared.ModelManagement
{
    public class JsonModelManager<T> : IModelManager<T> where T : class, new()
    {
        private readonly string FilePath;

        public JsonModelManager(string fileName)
        {
            // The path is plain concatenation, so no separator is added between the directory and
            // fileName.
            FilePath = $"{ModelPaths.DirectoryConfigurations}{fileName}";
            // Value is a usable default even before Load is called.
            Value = new();
        }

        public T Value { get; set; }

        public void Load()
        {
            T? value = JsonOperations.Load<T>(FilePath);
            if (value == null)
            {
                // Config didn't load or didn't exist. Create new for them.
                Value = new();
                // Writing the default creates the file for the next run; if the write fails, Value
                // still holds the default and Load returns normally.
                TrySave();
                return;
            }

            Value = value;
        }

        /// <summary>
        /// Saves the <see cref="Value"/> as a JSON configuration on to a text file.
        /// </summary>
        public bool TrySave()
        {
            return JsonOperations.TrySave(Value, FilePath);
        }
    }

    public static class JsonOperations
    {
        public static T? Load<T>(string filePath) where T : class
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    Log.Warn($"'{filePath}' does not exist or has inadequate permissions.");
                    return null;
                }

                // Malformed JSON throws and is caught below. A file holding the JSON literal null
                // deserializes to null, which Load treats like a missing file.
                return JsonSerializer.Deserialize<T>(File.ReadAllText(filePath));
            }
            catch (Exception e)
            {
                Log.Error($"Failed to load configuration file. {e}");
                return null;
            }
        }

        public static bool TrySave<T>(T config, string outputPath) where T : class
        {
            if (!TryConvertToJSON(config, out var json))
            {
                return false;
            }

            // Runs only after serialization succeeded, so a failed conversion leaves the file
            // untouched. The save continues even if the backup fails.
            TryCreateBackup(outputPath);

            return TrySaveToFile(json, outputPath);
        }

        private static bool TryConvertToJSON(object config, out string json)
        {
            try
            {
                var options = new JsonSerializerOptions { WriteIndented = true };
                json = JsonSerializer.Serialize(config, options);

                return true;
            }
            catch (Exception e)
            {
                Log.Error($"Failed to convert object to JSON.\n{e}");
                // An out parameter must be assigned on every path; callers rely on the false
                // result, not this value.
                json = "";

                return false;
            }
        }

        private static bool TryCreateBackup(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    // Overwrite is enabled, so only one backup generation is kept and each save
                    // replaces the previous ".bak".
                    File.Copy(filePath, $"{filePath}.bak", true);
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Error($"Failed to create backup of current configuration.\n{e}");
                return false;
            }
        }

        private static bool TrySaveToFile(string fileContents, string outputPath)
        {
            try
            {
                File.WriteAllText(outputPath, fileContents);
                return true;
            }
            catch (Exception e)
            {
                Log.Error($"Failed to write JSON to file.\n{e}");
                return false;
            }
        }
    }
}
