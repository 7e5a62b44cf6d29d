using System;
using System.IO;
using Newtonsoft.Json;

namespace CyviDor.Model
{
  /// <summary>
  /// Options for building a model from the host document, read from a JSON file whose keys are the
  /// field names.
  /// </summary>
  public class ModelBuildingConfig
  {
    /// <summary>Folder that holds the shared config files.</summary>
    public static string ConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "GarsaNex Technologies");

    public short fontColorFixedTransformPrecision;
    public bool supportFormXObjectTagging;
    public bool retrieveMcKidPtrFromFile;
    public bool cloneIndirectFormXObjectReferences;
    public bool loadAdvancedFontInfo;
    public bool loadFontFile;
    public bool performPreemptiveSave;

    /// <summary>
    /// Reads the config at <paramref name="path"/>; a null path or a missing file gives the defaults.
    /// </summary>
    public static ModelBuildingConfig Instance(string path)
    {
      if (path == null || !File.Exists(path)) return new ModelBuildingConfig();
      return JsonConvert.DeserializeObject<ModelBuildingConfig>(File.ReadAllText(path)) ?? new ModelBuildingConfig();
    }
  }
}
