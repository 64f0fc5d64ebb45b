using System;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;


namespace WaveCopy
{
    /// <summary>
    /// Entry point. Usage is: input folder, output folder, and a mode of "*.*", "*", "COM" or
    /// "*.EXT". Each run clears ErrorLog.txt, and WaveCopy.INI keeps one "folder,last-run time"
    /// line per input folder.
    /// </summary>
    class Program
    {

        // In main we check if the input parameters exists, then we either read the ini-file or create it. We
        // then check to see if the passed outputDirectory exists and identify which method we need to call within
        // the file copy method. That being either copyAllFiles (*.*) or copyAllSubFolders (*).
        static void Main(string[] args)
        {

            // Set up an error log file. Delete the error log file if it exists and set up an empty one in it's place.
            // First get the current directory.
            string currentDir = Directory.GetCurrentDirectory();

            // Append the error log file name to the directory.
            string errorFile = currentDir + "\\ErrorLog.txt";

            // Write all lines in errorFile.
            MaintainLogs.CreateLog(errorFile);

            // Capture any errors that may be occuring.
            try
            {

                // First up check if the arguments being passed exists.
                if (args != null)
                {

                    // Do a final check to see if the number of arguments being passed are correct.
                    if (args.Length == 3
                        )
                    {

                        // Set up the constants variables.
                        string iniFileName = currentDir + "\\WaveCopy.INI";
                        // Holds the stored time for args[0]; it stays "" only if the lookup below
                        // misses, and the miss branch then sets a default.
                        string iniLastTime = "";
                        // Set to 1 when args[0] already has a line in the INI file, so a new line
                        // is added only once.
                        int checkExists = 0;

                        // Check to see if the iniFile exists. If not we are to create one.
                        if (!File.Exists(iniFileName))
                        {

                            // Create the Ini file.
                            MaintainLogs.CreateLog(iniFileName);

                            // Create the input.
                            string input = args[0] + ",01/01/1970 01:00:00\n";

                            // Write all the lines to the file.
                            MaintainLogs.AddToLog(input, iniFileName);

                        } // End if(File.Exists(iniFileName)).

                        // Read all the lines from the passed input file and store the string array in allEntries.
                        string[] allEntries = File.ReadAllLines(iniFileName);

                        // Cycle through all the Entries in allEntries and convert them into the arraylist format for easy processing.

                        // Create two array lists.
                        ArrayList inputDirectoryList = new ArrayList();
                        // Kept in step with inputDirectoryList, the same index in both is one INI
                        // line.
                        ArrayList timeList = new ArrayList();

                        // Cycle through the list.
                        for (int place = 0; place < allEntries.Length; place++)
                        {

                            // Check to see if the data is at allEntries + 1.
                            if (allEntries[place] != null)
                            {
                                // Test the length of the entry.
                                if (allEntries[place].Length > 1)
                                {

                                    // Split the entry at its last comma, as the folder path may hold commas.
                                    string[] entries = Regex.Split(allEntries[place], ",(?=[^,]*$)");

                                    // Add the values to the appropriate lists.
                                    inputDirectoryList.Add(entries[0]);
                                    // A line over one char with no comma throws here and is logged
                                    // by the outer catch before any copying.
                                    timeList.Add(entries[1]);

                                } // End if(allEntries[place].Length > 1).

                            } // End if(allEntries[place] != null).

                        } // End for(int place = 0; place < allEntries.Length; place++).

                        // Cycle through the inputDirectoryList to see if the passed input directory argument is within the list.
                        int counter = 0;
                        // Entries are matched as exact, case-sensitive strings, so "C:\In" and
                        // "C:\in" are stored as separate sources.
                        foreach(string storedDirectory in inputDirectoryList)
                        {

                            // Test to see if the values match.
                            if(storedDirectory == args[0])
                            {

                                // Set counter as the location.
                                iniLastTime = (string)timeList[counter];

                                // This value exists.
                                checkExists = 1;

                            } // End if(storedDirectory == args[0]).

                            // Increment the counter.
                            counter++;

                        } // End foreach(string storedDirectory in inputDirectoryList).


                        // Reset the counter.
                        counter = 0;

                        // Test to see if the inputDirectory entry exists.
                        if (checkExists == 0)
                        {
                            // Add the values to both lists.
                            inputDirectoryList.Add(args[0]);
                            // The default time is in 1970, so a new source has every file copied
                            // on its first run.
                            timeList.Add("01/01/1970 01:00:00");
                            // This time is in month/day/year form, which DateTime.Parse reads
                            // correctly only in cultures that put the month first.
                            iniLastTime = "01/01/1970 01:00:00";

                        } // End if(checkExists == 0).

                        // Now that we have created and loaded in our ini file setting or
                        // added the input setting to the ini file we can call the
                        // functions to copy the files.

                        // Get the parameters for the next method.
                        string inputDir = args[0];
                        // Working files (ErrorLog.txt, WaveCopy.INI, WaveCopy.STN) are placed in
                        // the current directory, not beside the executable.
                        string outputDir = args[1];
                        // Matched exactly against "*.*", "*" and "COM"; anything else containing
                        // '*' and a letter is treated as an extension.
                        string wildcardInput = args[2];


                        // Get the current time.
                        DateTime newTime = DateTime.Now;
                        // newTime is taken before copying, so a file written while the copy runs
                        // is newer than the stored time and is picked up again next run.
                        string toAddToIniFile = "";

                        // Test to see what the wildecard input is.
                        if (wildcardInput == "*.*")
                        {

                            // Call the method.
                            int returnValue = CopyClass.CopyAllFiles(inputDir, outputDir, iniLastTime, errorFile);

                            // Create a new .INI file. EMPTY THE FOLDER!!!!!!! The data will go back in
                            // the next loop.....
                            File.Delete(iniFileName);

                            // Create a new .INI file.
                            MaintainLogs.CreateLog(iniFileName);

                            // Do a check to see if anything was copied.
                            foreach (string toBeAdded in inputDirectoryList)
                            {
                                // Update the timeList.
                                if (toBeAdded == args[0])
                                {
                                    // The time is only advanced when something was copied, so a
                                    // run that copies nothing keeps the older time and re-checks
                                    // the same window next time.
                                    if (returnValue > 0)
                                    {
                                        // Written with ToString in the current culture and read
                                        // back with Parse next run, so the culture must stay the
                                        // same between runs.
                                        timeList[counter] = newTime.ToString();
                                    }

                                } // End if(toBeAdded == args[0]).

                                // Add the information to the ini file.
                                toAddToIniFile = toBeAdded + "," + timeList[counter];

                                // Append the content to the file.
                                MaintainLogs.AddToLog(toAddToIniFile, iniFileName);
                                

                                // Increment the counter.
                                counter++;

                            } // End foreach(string toBeAdded in inputDirectoryList).

                        }
                        else if (wildcardInput == "*")
                        {

                            // Call the method.
                            int returnValue = CopyClass.CopyAllSubFolders(inputDir, outputDir, iniLastTime, errorFile);

                            // Create a new .INI file. EMPTY THE FOLDER!!!!!!! The data will go back in
                            // the next loop.....
                            File.Delete(iniFileName);

                            // Create a new .INI file.
                            MaintainLogs.CreateLog(iniFileName);

                            // Do a check to see if anything was copied.
                            foreach (string toBeAdded in inputDirectoryList)
                            {
                                // Update the timeList.
                                if (toBeAdded == args[0])
                                {
                                    // Same rule as the "*.*" branch: the stored time moves only
                                    // when the count is above zero.
                                    if (returnValue > 0)
                                    {
                                        // Culture-dependent text, as in the "*.*" branch.
                                        timeList[counter] = newTime.ToString();
                                    }

                                } // End if(toBeAdded == args[0]).

                                // Add the information to the ini file.
                                toAddToIniFile = toBeAdded + "," + timeList[counter];

                                // Append the content to the file.
                                MaintainLogs.AddToLog(toAddToIniFile, iniFileName);

                                // Increment the counter.
                                counter++;

                            } // End foreach(string toBeAdded in inputDirectoryList).

                        }
                        else if (wildcardInput == "COM")
                        {

                            // Copy the files from the inputDir to outputDir.
                            CopyClass.CopyCOMNAMEFiles(inputDir, outputDir, iniLastTime, errorFile);
 
                        }
                        else 
                        {


                            // Get the count of how many letters appear in the string.
                            int count = Regex.Matches(wildcardInput, "[a-zA-Z]").Count;

                            // Check to see if the wildcardInput matches *.ABCD.
                            if (wildcardInput.Contains("*") && count > 0)
                            {

                                // Filter out the bits after the "."
                                string extension = wildcardInput.Substring(wildcardInput.LastIndexOf(".") + 1);

                                // Call the method.
                                int returnValue = CopyClass.CopyCertainExtensionOnly(inputDir, outputDir, extension, iniLastTime, errorFile);

                                // Create a new .INI file. EMPTY THE FOLDER!!!!!!! The data will go back in
                                // the next loop.....
                                File.Delete(iniFileName);

                                // Create a new .INI file.
                                MaintainLogs.CreateLog(iniFileName);

                                // Do a check to see if anything was copied.
                                foreach (string toBeAdded in inputDirectoryList)
                                {
                                    // Update the timeList.
                                    if (toBeAdded == args[0])
                                    {
                                        // The INI file has already been deleted and recreated
                                        // above. An exception in this loop leaves it holding only
                                        // the lines written so far.
                                        if (returnValue > 0)
                                        {
                                            // Culture-dependent text, as in the other branches.
                                            timeList[counter] = newTime.ToString();
                                        }

                                    } // End if(toBeAdded == args[0]).


                                    // Add the information to the ini file.
                                    toAddToIniFile = toBeAdded + "," + timeList[counter];

                                    // Append the content to the file.
                                    MaintainLogs.AddToLog(toAddToIniFile, iniFileName);

                                    // Increment the counter.
                                    counter++;

                                } // End foreach(string toBeAdded in inputDirectoryList).

                            }
                            else
                            {
                            
                                // Create the message.
                                string message = "Please enter one of the three command options for the third parameter.\n";

                                // Append it to the file.
                                MaintainLogs.AddToLog(message, errorFile);
                            
                            } // End if(wildcardInput.Contains("*") && count > 0) else.

                        } // End if(wildcardInput == "*.*").


                    }   // End if (args.Length == 3).
                    else
                    {
                        // Create the message.
                        string message = "Please enter the required input parameters.\n";

                        // Append it to the file.
                        MaintainLogs.AddToLog(message, errorFile);

                    } // End if(args.Length == 3) else.

                }   // End if (args != null).
                else
                {
                    // Create the message.
                    string message = "Please enter the required input parameters.\n";

                    // Append it to the file.
                    MaintainLogs.AddToLog(message, errorFile);

                } // End if (args != null) else.

            }   // End try.
            catch (Exception e)
            {
                // Create the message.
                string message = "Exception occured while attempting to copy files: " + e.Message;

                // Append it to the file.
                MaintainLogs.AddToLog(message, errorFile);

            } // End catch (Exception e).

        }   // static void Main(string[] args).



    } // End Program class.
    
} // End namespace WaveCopy.
