/*
 * Plain name and version records that the SBRML constructor copies into XML attributes.
 */
namespace libSBRML
{
    public class Model { public string Name { get; set; } }

    public class Method { public string Name { get; set; } }

    public class Software { public string Name { get; set; } public string Version { get; set; } public string URL { get; set; } }
}
