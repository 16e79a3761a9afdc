using System.IO;
using System.Reflection;

public static class IOHelpers
{
    public static string ApplicationPath
    {
        // CodeBase is the assembly location as a URI, and its directory is returned with a
        // trailing backslash.
        get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\"; }
    }
}
