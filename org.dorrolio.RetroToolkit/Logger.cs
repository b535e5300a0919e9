/*
 * Writes a CSV action log to the desktop: each instance starts a new file named after its creation
 * time, beginning with a Time,Element,Action header, and Write appends one clock-stamped row per
 * call.
 */
using System;
using System.IO;

namespace org.dorrolio.RetroToolkit
{
    public class Logger
    {
        public static string dirPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        public static string fileName = "RetroActions";
        public string filePath = "";



        public Logger()
        {
            // Loggers created within the same second resolve to the same path.
            filePath = dirPath + "\\\\" + fileName + "-" + DateTime.Now.ToString("yy-MM-dd-hh-mm-ss") + ".csv";
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            File.AppendAllText(filePath, "Time,Element,Action"+Environment.NewLine);
        }
        public void Write(String line)
        {
            // The line is written as given after the time column, so it should already hold the
            // remaining comma-separated fields.
            File.AppendAllText(filePath, DateTime.Now.ToString("HH:mm:ss") + "," + line + Environment.NewLine);
        }
    }
}
