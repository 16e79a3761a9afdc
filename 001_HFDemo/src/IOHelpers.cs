using System.IO;
using System.Reflection;

public static class IOHelpers
{
    public static string ApplicationPath
    {
        // The assembly's folder, returned with a trailing backslash.
        get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\"; }
    }
}
