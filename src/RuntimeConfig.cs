/// <summary>
/// The answer to the version request; JsonUtil fills the static properties.
/// </summary>
public class RuntimeConfig
{
    public static bool UseDynamicAssembly { get; set; }
    public static string FileName { get; set; }
    public static string AssemblyName { get; set; }
    public static string Version { get; set; }
    public static string ProgramAddress { get; set; }
}
