using System;

namespace brideVo.Common
{
    /// <summary>
    /// Writes the error log, one line an error, to standard error
    /// </summary>
    public static class LogWriter
    {
        public static void WriteErrorLog(string fileName, string className, string methodName, string error)
        {
            Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} ERROR {fileName} {className}.{methodName}: {error}");
        }
    }
}
