/*
 * Deletes each file named on the command line from a subfolder of the Windows system directory and
 * reports every outcome on the console. The exit code is -1 if any file was missing or could not
 * be deleted, and 0 otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Rentadex.Bellelor.System32DriverDeleter
{
    class Program
    {
        static int Main(string[] driverFileNames)
        {
            if (driverFileNames.Any())
            {
                bool failed = false;

                // Each argument is joined to the system folder and to the folder name from
                // application settings. Under Path.Combine's rules, an argument that is an
                // absolute path replaces those leading parts.
                foreach (string driverFilePath in
                    driverFileNames.Select(driverFileName =>
                        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System),
                            Properties.Settings.Default.DriversFolderName, driverFileName)))
                {
                    if (File.Exists(driverFilePath))
                    {
                        Console.WriteLine($"Deleting \"{driverFilePath}\"...");
                        
                        try
                        {
                            File.Delete(driverFilePath);
                        }
                        catch (IOException ioException)
                        {
                            Console.WriteLine($"Failed to delete \"{driverFilePath}\".");
                            Console.WriteLine(ioException.Message);
                            failed = true;
                            // Skipping to the next file avoids printing the success message while
                            // still trying the remaining files.
                            continue;
                        }
                        catch (UnauthorizedAccessException unauthorizedException)
                        {
                            Console.WriteLine($"Insufficient privileges to access and delete \"{driverFilePath}\"; try running this application as an Administrator.");
                            Console.WriteLine(unauthorizedException.Message);
                            failed = true;
                            continue;
                        }
                        
                        Console.WriteLine($"Successfully deleted \"{driverFilePath}\"!");
                    }
                    else
                    {
                        Console.WriteLine($"Could not find file: \"{driverFilePath}\"");
                        // A missing file also sets the -1 exit code, but processing continues.
                        failed = true;
                    }
                }

                return failed ? -1 : 0;
            }
            else
            {
                // With no arguments, only the usage text is printed.
                Console.WriteLine($"Usage: \"{Assembly.GetExecutingAssembly().FullName}\" \"My Driver File.sys\" \"Another Dirver File.sys\"...");
                return -1;
            }
        }
    }
}
