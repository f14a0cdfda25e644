using Newtonsoft.Json;
using System.IO;
using SyreVik.Utility;

namespace SyreVik.Config;

/// <summary>
/// Settings base class whose loaders fill the subclass's own JSON-mapped properties in place. Loads
/// layer over one another: keys a later source supplies overwrite earlier values, and absent keys
/// keep them.
/// </summary>
public abstract class AbstractConfig
{
    protected readonly IFileUtility fileUtility;

    protected AbstractConfig(IFileUtility _fileUtility)
    {
        fileUtility = _fileUtility;
    }
    
    protected void LoadFromFile(string file)
    {
        // A missing file is skipped, leaving the values already loaded.
        if (fileUtility.Exists(file))
        {
            JsonConvert.PopulateObject(fileUtility.ReadAllText(file), this);
        }
    }

    protected void LoadFromResource(byte[] resource)
    {
        using (MemoryStream ms = new MemoryStream(resource))
        {
            using (StreamReader sr = new StreamReader(ms))
            {
                JsonConvert.PopulateObject(sr.ReadToEnd(), this);
            }
        }
    }
}
