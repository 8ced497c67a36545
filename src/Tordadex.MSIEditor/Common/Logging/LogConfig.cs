/*
 * Builds a log folder path under the user's profile and creates the folder the first time the
 * class is used. Logger passes the path to log4net once, when it starts.
 */
namespace Tordadex.Common.Logging
{
using System;
using System.IO;

/// <summary>
/// Configure log files
/// </summary>
public static class LogConfig
{
    private static string pathToLog;

    static LogConfig()
    {
        pathToLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "MSI Editor", "logs");
        
        if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "MSI Editor")))
        {
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "MSI Editor"));
        }

        if (!Directory.Exists(LogConfig.PathToLog))
        {
            Directory.CreateDirectory(pathToLog);
        }
    }
    
    /// <summary>
    /// Gets or Sets path to log folder
    /// </summary>
    public static string PathToLog
    {
        get
        { 
            return pathToLog;           
        }
        
        set
        {
            // Setting the path does not create the folder. Logger reads the value only once, so a
            // later set leaves its log location unchanged.
            pathToLog = value;
        }
    }
}
}
