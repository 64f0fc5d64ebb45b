using System;
using System.IO;
using System.Collections;
using System.Globalization;
using System.Linq;

namespace WaveCopy
{
    /// <summary>
    /// Copy routines for each mode. Every entry point compares a write time against the last-run
    /// time from the INI file, logs to errorFile, and catches its own exceptions so one failure
    /// ends that mode's copying without reaching Main.
    /// </summary>
    class CopyClass
    {
        ////////////////////////////////////////////////////////////////////////////////////////
        // Now any file that needs to have the original file name modified is stored in here  //
        // and if the file copy gets called in the routine then the modification method here  //
        // will be called. This is required to get the file name extensions to be force       //
        // uppercase.                                                                         //
        ////////////////////////////////////////////////////////////////////////////////////////
        private static string CheckFileName(string newfilename, string extension)
        {
            // Swaps the extension after the last '.' for the given one, trying it as passed first
            // and then in lower case. For "a,b.DAT" with ".CFG" it tries "a,b.CFG", then
            // "a,b.cfg". It returns "" when neither exists, and callers test Length to detect
            // that.
            string returnValue = newfilename;
            // LastIndexOf returns -1 when the name has no '.', and Substring(0, -1) then throws,
            // so callers must pass a name with an extension.
            int whereIsPeriod = returnValue.LastIndexOf(".");
            returnValue = returnValue.Substring(0, whereIsPeriod);
            returnValue += extension;
            bool test = File.Exists(returnValue);
            if (test == false)
            {
                // The second try re-finds the period in the already rebuilt name. Only the
                // extension text changes, so the stem is the same as in the first try.
                extension = extension.ToLower();
                whereIsPeriod = returnValue.LastIndexOf(".");
                returnValue = returnValue.Substring(0, whereIsPeriod);
                returnValue += extension;
                test = File.Exists(returnValue);
                if (test == false)
                    returnValue = "";
            }
            return returnValue;
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        // This is a helper like the CheckFileName above. This will just append the           //
        // passed extension name in all cases.                                                //
        ////////////////////////////////////////////////////////////////////////////////////////
        private static string CreateFileName(string newfilename, string extension)
        {
            // Same swap as CheckFileName but with no existence check, so the result may name a
            // file that does not exist. It also throws on a name without a '.'.
            string returnValue = newfilename;
            int whereIsPeriod = returnValue.LastIndexOf(".");
            returnValue = returnValue.Substring(0, whereIsPeriod);
            returnValue += extension;
            return returnValue;
        }

        ////////////////////////////////////////////////////////////////////////////////////////
        // The 'CopyAllSubFolders' entry point does exactly what one would assume. If you pass //
        // a filename, input directory and output directory it searches for all subfolders    //
        // within the input directory and copies them and their associated files to the       //
        // specified output directory.                                                        //
        ////////////////////////////////////////////////////////////////////////////////////////
        public static int CopyAllSubFolders(string inputDirectory, string outputDirectory, 
            string iniFileTime, string errorFile)
        {
            // The count includes each created subfolder as well as each copied file. Main only
            // uses whether it is above zero, to decide whether to advance the stored time.
            int returnValue = 0;
            // DateTime.Parse uses the current culture, so the stored time must be in a form that
            // culture reads. A parse failure here is outside the try and reaches Main's catch.
            DateTime lastTime = DateTime.Parse(iniFileTime);
            
            // Test to see if the output directory exists.
            if (!Directory.Exists(outputDirectory))
            {
                // Create the output directory.
                Directory.CreateDirectory(outputDirectory);

            } // End if (!Directory.Exists(outputDirectory)).

            // Do a check to see if the directory exists.
            if (Directory.Exists(inputDirectory))
            {
                // AllDirectories walks the whole tree, so nested folders are judged on their own and
                // their files' write times and are each visited once, parents and children alike.
                try
                {
                    // Get all the subdirectories within the directory.
                    foreach (string subdir in Directory.GetDirectories(
                        inputDirectory, "*", SearchOption.AllDirectories))
                    {
                        // Create the message.
                        string message = "Evaluating: " + subdir;

                        // Append the message to the file.
                        MaintainLogs.AddToLog(message, errorFile);

                        // Get an array of all the files within the subdirectory.
                        string[] files = Directory.GetFiles(subdir);

                        // Get the LastWriteTime. A file edited in place leaves its folder's time as it
                        // was, so the newest of the folder and its files counts.
                        DateTime lasttimesubdir = files.Select(File.GetLastWriteTime)
                            .Append(Directory.GetLastWriteTime(subdir)).Max();

                        // Create the message.
                        message = "Last write time is: " + lasttimesubdir.ToString();

                        // Append the message to the file.
                        MaintainLogs.AddToLog(message, errorFile);

                        // Convert the lasttimesubdir into Unix time.
                        Int64 lasttimesubdirUnix = GetUNIXTime(lasttimesubdir);
                        // Both sides are whole seconds since 1970 from GetUNIXTime, so changes
                        // within the same second as the last run are not seen as newer.
                        Int64 lastUnix = GetUNIXTime(lastTime);

                        // Compare the two values to see if the file has been recently modified.
                        if (lasttimesubdirUnix > lastUnix)
                        {
                            // Get the folder to be copied.
                            string foldertobecopied = subdir.Substring(subdir.LastIndexOf(Path.DirectorySeparatorChar));

                            // Append the output directory to the folder to be copied.
                            foldertobecopied = outputDirectory + foldertobecopied;

                            // Create the message.
                            message = "Creating subdirectory: " + foldertobecopied;

                            // Append the message to the file.
                            MaintainLogs.AddToLog(message, errorFile);

                            // Create the subdirectory.
                            Directory.CreateDirectory(Path.Combine(outputDirectory,
                                subdir.Substring(inputDirectory.TrimEnd(Path.DirectorySeparatorChar).Length + 1)));

                            // Increment the returnType.
                            returnValue++;

                            // Cycle through all the files within the files array.
                            foreach (string filename in files)
                            {
                                // Create the message.
                                message = "Evaluating: " + filename;

                                // Append the message to the file.
                                MaintainLogs.AddToLog(message, errorFile);

                                // Get the file name only.
                                string file = filename.Substring(filename.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                                // Now get the path of the created folder relative to the input directory.
                                string createdFolder = subdir.Substring(inputDirectory.TrimEnd(Path.DirectorySeparatorChar).Length + 1);

                                // Now that we have a filename, directory and output we can now call the File.Copy
                                // method to copy the file to the specified folder.
                                string newFilePath = outputDirectory + "\\" + createdFolder;
                                // The target keeps the subfolder's path relative to the input
                                // root, e.g. input C:\in, subdir C:\in\a\b, file x.txt gives
                                // outputDirectory\a\b\x.txt. The folder was created just above so
                                // the copy has somewhere to land.
                                newFilePath = newFilePath + "\\" + file;

                                // Test to see if the file already exists, and if it does delete it.
                                if (File.Exists(newFilePath))
                                {
                                    // Delete the file.
                                    File.Delete(newFilePath);
                                }

                                // Copy the file to the new path.
                                File.Copy(filename, newFilePath);

                                // Check to see if the file was copied.
                                if (File.Exists(newFilePath))
                                {
                                    // Create the message.
                                    message = "Successfully copied " + file;

                                    // Append the message to the file.
                                    MaintainLogs.AddToLog(message, errorFile);

                                    // Increment the returnType.
                                    returnValue++;
                                }
                                else
                                {
                                    // Create the message.
                                    message = "Failed to copy " + file;

                                    // Let the user know it wasn't copied.
                                    MaintainLogs.AddToLog(message, errorFile);

                                } // End if( File.Exists(newFilePath) ) else.

                            } // End foreach (string filename in files).

                            // Add a break to the log file.
                            MaintainLogs.AddToLog("", errorFile);

                        } // End if (lasttimesubdirUnix > lastUnix).
                        else 
                        {
                            // Create the message.
                            message = subdir + " is older then the time listed in the task file, this file will not be copied.";

                            // Add the message to the logfile.
                            MaintainLogs.AddToLog(message, errorFile);


                        } // End if (lasttimesubdirUnix > lastUnix) else.

                        
                    } // End foreach subdirectory.

                }   // End try.
                catch (Exception e)
                {
                    // Create the message.
                    string message = "Exception occured while attempting to copy sub-folders: " + e.Message;

                    // Append it to the file.
                    MaintainLogs.AddToLog(message, errorFile);
                }

            } // End if(Directory.Exists(inputDirectory)).
            else
            {
                
                // Create the message.
                string message = "The input directory could not be found: " + inputDirectory;

                // Append the message to the output file.
                MaintainLogs.AddToLog(message, errorFile);
            
            } // End if(Directory.Exists(inputDirectory)) else.

            // Return the count.
            return returnValue;

        } // End CopyAllSubFolders().

        ////////////////////////////////////////////////////////////////////////////////////////
        // The 'CopyCertainExtensionOnly' entry point only requires the user tell it the       //
        // input directory (including wildcard) and the extension to base the copy method     //
        // off of.                                                                            //
        ////////////////////////////////////////////////////////////////////////////////////////
        public static int CopyCertainExtensionOnly(string inputDirectory, string outputDirectory,
            string extension, string iniFileTime, string errorFile)
        {
            // Returns the number of files copied. Files without a '.' in their name are never
            // counted.
            int returnValue = 0;
            // The stored time is parsed before the try, so a malformed INI value propagates to
            // Main instead of being logged here.
            DateTime lastTime = DateTime.Parse(iniFileTime);

            // Test to see if the output directory exists.
            if (!Directory.Exists(outputDirectory))
            {

                // Create the output directory.
                Directory.CreateDirectory(outputDirectory);

            } // End if (!Directory.Exists(outputDirectory)).

            // Do a check to see if the directory exists.
            if (Directory.Exists(inputDirectory))
            {

                // Only the top level of inputDirectory is scanned, not subfolders.
                try
                {
                    // Create an array for all the  filenames.
                    string[] filenames = Directory.GetFiles(inputDirectory);

                    // Cycle through each filename.
                    foreach (string filename in filenames)
                    {

                        // Get the actual filename from the full path and store it in file.
                        string file = filename.Substring(filename.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                        // Do a check to see if file even has an extension name.
                        if (file.Contains("."))
                        {

                            // Get where the extension name is within the file.
                            string extensionName = file.Substring(file.LastIndexOf(".") + 1);

                            // Capitalize the extension name.
                            extensionName = extensionName.ToUpper();

                            // Check to see if the passed extension name matches the extesion name attached to the file.
                            if (extensionName == extension.ToUpper())
                            {
                                // Test the last write time of the file against the date stored in the ini file.

                                // Get the LastWriteTime on the filename.
                                DateTime lastLastWriteTime = File.GetLastWriteTime(filename);

                                // Just to be sure they are the same we will convert the values from the GetLastWriteTime
                                // and the lastTime into Unix time then compare the two. If the LastWriteTime is greater
                                // then the lastTime then the file has been modified since the execution of WaveCopy and
                                // needs to be copied.
                                Int64 lastLastWriteTimeUnix = GetUNIXTime(lastLastWriteTime);
                                // Both extensions are upper-cased before the match, so "*.txt"
                                // and "*.TXT" select the same files.
                                Int64 lastTimeUnix = GetUNIXTime(lastTime);

                                // Compare the two values to see if the file has been recently modified.
                                if (lastLastWriteTimeUnix > lastTimeUnix)
                                {
                                    // Now that we have a filename, directory and output we can now call the File.Copy
                                    // method to copy the file to the specified folder.
                                    string newFilePath = outputDirectory + "\\" + file;

                                    // Test to see if the file already exists, and if it does delete it.
                                    if (File.Exists(newFilePath))
                                    {
                                        // Delete the file.
                                        File.Delete(newFilePath);
                                    }

                                    // Copy the file to the new path.
                                    File.Copy(filename, newFilePath);

                                    // Increment the returnType.
                                    returnValue++;

                                } // End if (lastLastWriteTime > lastTime).

                            } // End if(extensionName == extension).

                        } // End if(file.Contains(".")).

                    } // End foreach (string filename in filenames).

                }   // End try.
                catch (Exception e)
                {
                    // Create the message.
                    string message = "Exception occured while attempting to copy files: " + e.Message;

                    // Append it to the file.
                    MaintainLogs.AddToLog(message, errorFile);
                }

            } // End if(Directory.Exists(inputDirectory)).
            else
            {

                // Create the message.
                string message = "The input directory could not be found: " + inputDirectory;

                // An unknown input folder is only logged; the method returns 0, so Main leaves
                // that source's stored time unchanged.
                MaintainLogs.AddToLog(message, errorFile);

            } // End if(Directory.Exists(inputDirectory)) else.

            // Return the count.
            return returnValue;

        } // End CopyCertainExtensionOnly().


        ////////////////////////////////////////////////////////////////////////////////////////
        // The 'CopyAllFiles' entry point only requires the user tell it the input directory  //
        // (including wildcard) and the output directory. This will copy all files.           //
        ////////////////////////////////////////////////////////////////////////////////////////
        public static int CopyAllFiles(string inputDirectory, string outputDirectory, 
            string iniFileTime, string errorFile)
        {

            // Counts files confirmed present after the copy. Main advances the stored time only
            // when this is above zero.
            int returnValue = 0;
            // Parsed outside the try, so a bad stored time reaches Main's catch.
            DateTime lastTime = DateTime.Parse(iniFileTime);

            // Test to see if the output directory exists.
            if (!Directory.Exists(outputDirectory))
            {

                // Create the output directory.
                Directory.CreateDirectory(outputDirectory);

            } // End if (!Directory.Exists(outputDirectory)).

            // Do a check to see if the directory exists.
            if (Directory.Exists(inputDirectory))
            {

                // Top-level files only. One failed delete or copy ends the loop, and files after
                // it are not attempted in this run.
                try
                {
                    // Create an array for all the  filenames.
                    string[] filenames = Directory.GetFiles(inputDirectory);

                    // Cycle through each filename.
                    foreach (string filename in filenames)
                    {
                        // Create the message.
                        string message = "Evaluating: " + filename;

                        // Append the message to the file.
                        MaintainLogs.AddToLog(message, errorFile);

                        // Test the last write time of the file against the date stored in the ini file.

                        // Get the LastWriteTime on the filename.
                        DateTime lastLastWriteTime = File.GetLastWriteTime(filename);

                        // Create the message.
                        message = "Last write time is: " + lastLastWriteTime;

                        // Append the message to the file.
                        MaintainLogs.AddToLog(message, errorFile);

                        // Just to be sure they are the same we will convert the values from the GetLastWriteTime
                        // and the lastTime into Unix time then compare the two. If the LastWriteTime is greater
                        // then the lastTime then the file has been modified since the execution of WaveCopy and
                        // needs to be copied.
                        Int64 lastLastWriteTimeUnix = GetUNIXTime(lastLastWriteTime);
                        // Whole-second comparison, the same as the other modes: a file written in
                        // the same second as the last run counts as not newer.
                        Int64 lastTimeUnix = GetUNIXTime(lastTime);

                        // Compare the two values to see if the file has been recently modified.
                        if (lastLastWriteTimeUnix > lastTimeUnix)
                        {
                            // Get the actual filename from the full path and store it in file.
                            string file = filename.Substring(filename.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                            // Now that we have a filename, directory and output we can now call the File.Copy
                            // method to copy the file to the specified folder.
                            string newFilePath = outputDirectory + "\\" + file;

                            // Test to see if the file already exists, and if it does delete it.
                            if (File.Exists(newFilePath))
                            {
                                // Delete the file.
                                File.Delete(newFilePath);
                            }

                            // Copy the file to the new path.
                            File.Copy(filename, newFilePath);

                            // Check to see if the file was copied.
                            if (File.Exists(newFilePath))
                            {

                                // Create the message.
                                message = "Successfully copied " + file;

                                // Append the message to the file.
                                MaintainLogs.AddToLog(message, errorFile);

                                // Increment the returnType.
                                returnValue++;

                            }
                            else
                            {

                                // Create the message.
                                message = "Failed to copy " + file;

                                // Let the user know it wasn't copied.
                                MaintainLogs.AddToLog(message, errorFile);

                            } // End if( File.Exists(newFilePath) ) else.

                        } // End if (lastLastWriteTime > lastTime).
                        else
                        {
                            // Create the message.
                            message = filename + " is older then the time listed in the task file, this file will not be copied.";

                            // Add the message to the logfile.
                            MaintainLogs.AddToLog(message, errorFile);

                        } // End if (lastLastWriteTime > lastTime) else.

                    } // End foreach (string filename in filenames).

                }   // End try.
                catch (Exception e)
                {
                    // Create the message.
                    string message = "Exception occured while attempting to copy files: " + e.Message;

                    // Append it to the file.
                    MaintainLogs.AddToLog(message, errorFile);
                }

            } // End if(Directory.Exists(inputDirectory)).
            else
            {

                // Create the message.
                string message = "The input directory could not be found: " + inputDirectory;

                // Append the message to the output file.
                MaintainLogs.AddToLog(message, errorFile);

            } // End if(Directory.Exists(inputDirectory)) else.

            // Return the count.
            return returnValue;

        } // End CopyAllFiles().





        ////////////////////////////////////////////////////////////////////////////////////////
        // The 'CopyCOMNAMEFiles' makes the assumption that the folder being processed contains
        // ONLY COMNAME and CFG files, what the method is going to do is copy 
        ////////////////////////////////////////////////////////////////////////////////////////
        public static void CopyCOMNAMEFiles(string inputDirectory, string outputDirectory,
            string iniFileTime, string errorFile)
        {

            // Do a check to see if the directory exists.
            if (Directory.Exists(inputDirectory))
            {
                // Try our best to copy the files in the directory.
                try
                {

                    // Convert the name the iniFileTime to true DateTime value.
                    DateTime lastTime = DateTime.Parse(iniFileTime);

                    // Now we need to read into memory the WaveCopy.STN file. This is the file
                    // that determines comapring the protocol and sequence numbers to determine
                    // the most latest file to copy.

                    // First get the working directory, which holds WaveCopy.INI and ErrorLog.txt too.
                    string currentDir = Directory.GetCurrentDirectory();

                    // Append the WaveCopy.STN to the directory.
                    string STNFile = currentDir + "\\WaveCopy.STN";

                    // Now get all the entries out of the WaveCopy.STN file.
                    ArrayList STNList = GetFileList(STNFile);

                    // A little comment here. Each entry in the STNList is the length of 3 static space in
                    // an array of type string. Be default we are going to make the array of type string
                    // and length of 1000 in size. Not sure there is going to be 100 files in a folder at
                    // any one time. 1000 however should handle 99.9% of all cases. If it goes above that 
                    // this program will need to be redone.
                    string[] typeList = new string[1000];
                    // Parallel arrays indexed by slot: typeList holds the port key, timeList the
                    // time loaded from WaveCopy.STN, and updateTimeList the newest copied time
                    // found in this run. They are fixed at 1000 slots, so more than 1000 entries
                    // from the file plus new ports runs past the end, throws, and is logged by the
                    // catch.
                    string[] timeList = new string[1000];
                    // A null slot here means no file for that port was copied this run, so the old
                    // time from timeList is kept when the file is rewritten.
                    string[] updateTimeList = new string[1000];
                    // Number of slots in use, first from the STN file and then from newly seen
                    // ports. It also becomes the line count written back.
                    int incrementArray = 0;

                    // Cycle through the STNList.
                    foreach (string dataToAdd in STNList)
                    {

                        // Make sure the array value does not equal null.
                        if (dataToAdd.Length > 0)
                        {

                            // Split the passed string dataToAdd into their consistuents near the comma.
                            string[] addToList = dataToAdd.Split(',');

                            // Add the values to the arrays.
                            typeList[incrementArray] = addToList[0];
                            // Each STN line must be "port,time". A line with no comma throws
                            // IndexOutOfRange, which is logged and aborts the whole COM run.
                            timeList[incrementArray] = addToList[1];

                            // Incremnt incrementArray.
                            incrementArray++;

                        } // End if (dataToAdd.length > 0).

                    } // End foreach (string dataToAdd in STNList).

                    // Get all the filenames in the folder.
                    string[] files = Directory.GetFiles(inputDirectory);

                    // Test to see if the outputFolder exists.
                    if (!Directory.Exists(outputDirectory))
                    {

                        // Create the directory.
                        Directory.CreateDirectory(outputDirectory);

                    } // End if (!Directory.Exists(outputFolder)).


                    // Now cycle through all the files.
                    foreach (string file in files)
                    {

                        // Test to see if the filename has '.' in the filename. The par. file does not.
                        if (file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1).Contains('.'))
                        {

                            // Determine the comname status.
                            int fileDetermination = DetermineComname(file);

                            // Test to see if the fileDetermination is 1, which is DAT file.
                            // We are 99% sure that all DAT file types are relevant.
                            if(fileDetermination == 1)
                            {
                                // Get the file name only.
                                string filenameOnly = file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                                // Collect the actual file.
                                int extloc = filenameOnly.LastIndexOf(".");
                                // The name without its extension, which holds the comma-separated
                                // fields split below.
                                string justtheFileName = filenameOnly.Substring(0, extloc);

                                // Get the extensionName and capitalize it.
                                string extensionName = filenameOnly.Substring(filenameOnly.LastIndexOf(".") + 1);
                                // Upper-cased so "x.dat" and "x.DAT" are both accepted.
                                extensionName = extensionName.ToUpper();

                                // Test to see if the filenameOnly is DAT.
                                if (extensionName == "DAT")
                                {
                                    
                                    // Get the associating cfg file. Keep in mind if the file is
                                    // COMNAME.DAT the file WILL be COMNAME.CFG. This should never be 
                                    // different. The passed string is checked in all caps, then in lower
                                    // case, otherwise the string "" is returned.
                                    string newFilePath = CheckFileName(file, ".CFG");

                                    // Test to see that newFilePath is not empty.
                                    if (newFilePath.Length > 0)
                                    {
                                        // create a string array, delimit the justtheFileName to split it into
                                        // its consitiuents of protocol, chop, sequence, port.
                                        string[] parts = justtheFileName.Split(',');

                                        // Now we need to split the file time into the correct Date format for 
                                        // comparison against the last ini file write time.
                                        string dateTime = GetDateTime(parts[0], parts[1]);

                                        // The time comes from the first two name fields, not from
                                        // the file system. GetDateTime returns "" for a malformed
                                        // date or time field, and parsing "" throws and ends the
                                        // run.
                                        DateTime newTime = DateTime.Parse(dateTime, CultureInfo.InvariantCulture);

                                        // Just to be sure they are the same we will convert the values from the GetLastWriteTime
                                        // and the lastTime into Unix time then compare the two. If the LastWriteTime is greater
                                        // then the lastTime then the file has been modified since the execution of WaveCopy and
                                        // needs to be copied.
                                        Int64 newTimeUnix = GetUNIXTime(newTime);
                                        // The file is considered only if its name time is later
                                        // than the last run; after that it is also checked against
                                        // the per-port time from WaveCopy.STN.
                                        Int64 lastTimeUnix = GetUNIXTime(lastTime);

                                        // Compare the two values to see if the file has been recently modified.
                                        if (newTimeUnix > lastTimeUnix)
                                        {

                                            // Get the port to be used in the loop set.
                                            string portNumber = parts[3];

                                            // Compare the passed port number to each value in the typeList array.
                                            int foundLocation = -1;
                                            // A linear search over all 1000 slots, including empty
                                            // ones. When the port appears more than once, the last
                                            // matching slot wins.
                                            int incremenLocation = 0;
                                            // Empty slots are null, and comparing them with
                                            // portNumber is false, so they never match.
                                            foreach (string arrayValue in typeList)
                                            {
                                                // Test to see if the value is a match.
                                                if (portNumber == arrayValue)
                                                {
                                                    // Increment the location.
                                                    foundLocation = incremenLocation;

                                                } // End if(portNumber == arrayValue0.

                                                // Increment incremenLocation.
                                                incremenLocation++;

                                            } // End foreach (string arrayValue in typeList).


                                            // Test to see if foundLocation is not -1.
                                            if (foundLocation != -1)
                                            {
                                                // Test to see if the timeArray has an entry in foundLocation.
                                                if (timeList[foundLocation] != null)
                                                {

                                                    // Get the information out of timeArray.
                                                    string currentTime = timeList[foundLocation];

                                                    // Get the time out of timeArray.
                                                    DateTime checkTime = DateTime.Parse(currentTime, CultureInfo.InvariantCulture);

                                                    // Convert checkTime into it's UNIX equivilant number.
                                                    Int64 checkTimeUnix = GetUNIXTime(checkTime);

                                                    // Test to see if the newTimeUnix number is greater then the checkTimeUnix number.
                                                    if (newTimeUnix > checkTimeUnix)
                                                    {

                                                        // The data in newTime is newers, time to copy the values.
                                                        COMCopyMethod(file, file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1), outputDirectory, newFilePath);

                                                        // Check to see if the updateTimeList is null at foundLocation.
                                                        if (updateTimeList[foundLocation] != null)
                                                        {

                                                            // Test to see if the length is greater then 0.
                                                            if (updateTimeList[foundLocation].Length > 0)
                                                            {
                                                                // Get the time value.
                                                                DateTime checkDateTimeValue = DateTime.Parse(updateTimeList[foundLocation], CultureInfo.InvariantCulture);

                                                                // Convert this value to UNIX time.
                                                                Int64 checkUnixTime = GetUNIXTime(checkDateTimeValue);

                                                                // Check the values.
                                                                if (newTimeUnix > checkUnixTime)
                                                                {
                                                                    // Store the newrer time value in updateTimeList.
                                                                    updateTimeList[foundLocation] = dateTime;

                                                                } // End if (newTimeUnix > checkUnixTime).

                                                            } // End if (updateTimeList[foundLocation].Length > 0).

                                                        } // End if (updateTimeList[foundLocation] != null).
                                                        else
                                                        {

                                                            // Store the dateTime in updateTimeList foundLocation.
                                                            updateTimeList[foundLocation] = dateTime;

                                                        } // End if (updateTimeList[foundLocation] != null) else.

                                                    } // End if (newTimeUnix > checkTimeUnix).

                                                } // End if (timeList[foundLocation] != null).
                                                else
                                                {

                                                    // The data in newTime is newers, time to copy the values.
                                                    COMCopyMethod(file, file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1), outputDirectory, newFilePath);

                                                    // Check to see if the updateTimeList is null at foundLocation.
                                                    if (updateTimeList[foundLocation] != null)
                                                    {

                                                        // Test to see if the length is greater then 0.
                                                        if (updateTimeList[foundLocation].Length > 0)
                                                        {
                                                            // Get the time value.
                                                            DateTime checkDateTimeValue = DateTime.Parse(updateTimeList[foundLocation], CultureInfo.InvariantCulture);

                                                            // Convert this value to UNIX time.
                                                            Int64 checkUnixTime = GetUNIXTime(checkDateTimeValue);

                                                            // Check the values.
                                                            if (newTimeUnix > checkUnixTime)
                                                            {
                                                                // Store the newrer time value in updateTimeList.
                                                                updateTimeList[foundLocation] = dateTime;

                                                            } // End if (newTimeUnix > checkUnixTime).

                                                        } // End if (updateTimeList[foundLocation].Length > 0).

                                                    } // End if (updateTimeList[foundLocation] != null).
                                                    else
                                                    {

                                                        // Store the dateTime in updateTimeList foundLocation.
                                                        updateTimeList[foundLocation] = dateTime;

                                                    } // End if (updateTimeList[foundLocation] != null) else.
                                                
                                                } // End if (timeList[foundLocation] != null) else.

                                            }
                                            else
                                            {

                                                // Place the port number in the position of the typeList.
                                                typeList[incrementArray] = parts[3];

                                                // Place the dateTime value in the timeList.
                                                updateTimeList[incrementArray] = dateTime;

                                                // Make the copy.
                                                COMCopyMethod(file, file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1), outputDirectory, newFilePath);

                                                // Increment incrementArray.
                                                incrementArray++;

                                            } // End if(foundLocation != -1) else.

                                        } // End if (newTime > lastTime).

                                    } // End if(newFilePath.Length > 0).

                                } // End if(filenameOnly == "DAT").

                            } // End if(fileDetermination == 1).

                        }   // End if( file.Contains('.') ). 

                    } // End foreach (string file in files).

                    // Create a new string that is incrementArray in size.
                    string[] outputManager = new string[incrementArray];

                    // Cycle through the incremenArray values and create a new string array from 
                    // the values within timeArray and typeArray.
                    for (int control = 0; control < incrementArray; control++)
                    {

                        // Check to see if the updateTimeList is null at foundLocation.
                        if (updateTimeList[control] != null)
                        {
                            // Store the newrer time value in updateTimeList.
                            timeList[control] = updateTimeList[control];

                        }

                        // Place the value in both arrays into outputManager.
                        outputManager[control] = typeList[control] + "," + timeList[control];

                    } // End for(int control = 0; control < incrementArray; control++).

                    // Call the WriteAllLines method to write the contents of outputManager to the STN file.
                    File.WriteAllLines(STNFile, outputManager);

                }   // End try.
                catch (Exception e)
                {
                    // Create the message.
                    string message = "Exception occured while attempting to copy files: " + e.Message;

                    // Append it to the file.
                    MaintainLogs.AddToLog(message, errorFile);

                } // End catch(Exception e).

            } // End if(Directory.Exists(inputDirectory)).
            else
            {

                // Create the message.
                string message = "The input directory could not be found: " + inputDirectory;

                // Append the message to the output file.
                MaintainLogs.AddToLog(message, errorFile);

            } // End if(Directory.Exists(inputDirectory)) else.

        } // End void CopyCOMNAMEFiles().



        ////////////////////////////////////////////////////////////////////////////////////////
        // Method 'COMCopyMethod' just copies the requested file as well as the associating   //
        // CFG file from the inputDirectory to the output folder.                             //
        ////////////////////////////////////////////////////////////////////////////////////////
        private static void COMCopyMethod(string file, string filename, string outputDirectory, string possibleCFG)
        {

            // First copy the DAT file.
            string newFilePath = outputDirectory + "\\" + filename;

            // Get the CFG filename.
            string CfgFilename = possibleCFG.Substring(possibleCFG.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            // Create the CFG file path.
            string CfgFilePath = outputDirectory + "\\" + CfgFilename;

            // Test to see if the file already exists, and if it does delete it.
            if (File.Exists(newFilePath))
            {
                // Delete the file.
                File.Delete(newFilePath);
            }

            // Copy the DAT file to the new path.
            File.Copy(file, newFilePath);

            // Test to see if the file already exists, and if it does delete it.
            if (File.Exists(CfgFilePath))
            {
                // Delete the file.
                File.Delete(CfgFilePath);
            }

            // Copy the CFG file to the new path.
            File.Copy(possibleCFG, CfgFilePath);


            // Now check to see if a INF file exsists.
            string INF = CheckFileName(file, ".INF");

            // Test to see if INF.Length is greater then 0, meaning pasting succesful.
            if (INF.Length > 0)
            {
                // Get the INF filename.
                string InfFilename = INF.Substring(INF.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                // Create the INF file path.
                string InfFilePath = outputDirectory + "\\" + InfFilename;

                // Test to see if the file already exists, and if it does delete it.
                if (File.Exists(InfFilePath))
                {
                    // Delete the file.
                    File.Delete(InfFilePath);
                }

                // Copy the INF file to the new path.
                File.Copy(INF, InfFilePath);


            } // End if (INF.Length > 0).

            // Now check to see if a HDR file exsists.
            string HDR = CheckFileName(file, ".HDR");

            // Test to see if HDR.Length is greater then 0, meaning pasting succesful.
            if (HDR.Length > 0)
            {
                // Get the HDR filename.
                string HdrFilename = HDR.Substring(HDR.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                // Create the HDR file path.
                string HdrFilePath = outputDirectory + "\\" + HdrFilename;

                // Test to see if the file already exists, and if it does delete it.
                if (File.Exists(HdrFilePath))
                {
                    // Delete the file.
                    File.Delete(HdrFilePath);
                }

                // Copy the HDR file to the new path.
                File.Copy(HDR, HdrFilePath);


            } // End if (HDR.Length > 0).

        } // End void COMCopyMethod().




        ////////////////////////////////////////////////////////////////////////////////////////
        // Helper method to determine by the count of ',' in the filename whether the file    //
        // is a COMNAME DAT file.                                                             //
        ////////////////////////////////////////////////////////////////////////////////////////
        private static int DetermineComname(string filename)
        {
            // A file name with at least 5 ',' is treated as a DAT file and gives 1, anything
            // else gives 0. Commas in the folder path do not count.
            int returnValue = 0;

            // Get the count of how many ',' there are in the filename.
            int count = filename.Substring(filename.LastIndexOf(Path.DirectorySeparatorChar) + 1).Count(x => x == ',');

            // We will split the filename based on the Length.
            if (count >= 5)
            {
                // This is a DAT file.
                returnValue = 1;
            }
            else
            {
                // The name counts as a DAT file only if it has at least 5 commas.
                returnValue = 0;
            }

            // return the return value.
            return returnValue;
        } // End DetermineComname




        ////////////////////////////////////////////////////////////////////////////////////////
        // Helper method to take a date (YYMMDD) and a time (HHmmSS plus optional fraction)   //
        // and build a date time string from them.                                            //
        ////////////////////////////////////////////////////////////////////////////////////////
        private static string GetDateTime(string date, string time)
        {
        // Stays "" unless date is exactly 6 chars and time at least 6. The result is
        // month/day/year, e.g. "240315", "1230455" gives "03/15/24 12:30:45.5", which
        // DateTime.Parse then reads in the invariant culture, whatever the machine's culture.
        string returnValue = "";

        // Test to see if date is the right length.
        if (date.Length == 6)
        {
            // Get the sub variables.
            string YY = date.Substring(0, 2);
            // The two-digit year is left for DateTime.Parse to expand into a century.
            string MM = date.Substring(2, 2);
            // No digit or range check is made here; a bad value only fails later, when the string
            // is parsed.
            string DD = date.Substring(4, 2);

            // Test to see if the time is the right length.
            if (time.Length >= 6)
            {

                // Get the sub variables.
                string HH = time.Substring(0, 2);
                // Lower-case mm holds minutes and upper-case MM holds months, so keep the case
                // when editing.
                string mm = time.Substring(2, 2);
                // Anything after the sixth character becomes a decimal fraction of a second after
                // a '.'.
                string SS = time.Substring(4, 2);
                
                // Test to see if there are microseconds.
                if (time.Length > 6)
                {
                    // Get the microseconds sub variable.
                    string microseconds = time.Substring(6, time.Length - 6);

                    // Build up the new variable.
                    returnValue = MM + "/" + DD + "/" + YY + " " + HH + ":" + mm + ":" + SS + "." + microseconds;

                } // End if (time.Length > 6)
                else
                {
                    // Build up the new variable.
                    returnValue = MM + "/" + DD + "/" + YY + " " + HH + ":" + mm + ":" + SS;

                } // End if (time.Length > 6) else.
                
            } // End if(time.Length >= 6).

        } // End if(date.Length == 6).
        
        // Callers check for "" or let Parse throw on it.
        return returnValue;
        
        } // End GetDateTime.


    ////////////////////////////////////////////////////////////////////////////////////////
    // Method to take a file and load it all into an array of strings for processing.     //
    ////////////////////////////////////////////////////////////////////////////////////////
    private static ArrayList GetFileList(string filename)
    {
        // Create a return value.
        ArrayList returnValue = new ArrayList();

        // Test to see if the file exsists.
        if (File.Exists(filename))
        {
            // Create an array to hold the file entries.
            string[] allEntries = System.IO.File.ReadAllLines(filename);

            // Cycle throug all the entries.
            foreach (string entry in allEntries)
            {
                // Test to see if the length of the entry is greater then 0.
                if (entry.Length > 0)
                {
                    // Add the entry to the returnValue.
                    returnValue.Add(entry);

                } // End if(entry.length > 0).

            } // End foreach (string entry in allEntries).

        } // End if(File.Exsists(filename)).

        // Return the processed results.
        return returnValue;

    } // End GetFileList.






    ////////////////////////////////////////////////////////////////////////////////////////
    // Here would be some useful 'helper' method to take a string and convert it to its   //
    // Unix equivilant.                                                                   //
    ////////////////////////////////////////////////////////////////////////////////////////
    private static Int64 GetUNIXTime(System.DateTime time)
    {
        // The epoch has DateTimeKind Unspecified and no time zone is converted, so this counts
        // seconds from 1970 in the time's own local clock. That is consistent only because both
        // sides of each comparison come from the same machine's local times.
        System.DateTime EpochDate = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The cast truncates toward zero, dropping fractions of a second. A time before 1970 gives
        // a negative value.
        Int64 timediff = (Int64)(time - EpochDate).TotalSeconds;
        return timediff;

    } // End GetUNIXTime.


    } // End class CopyClass.


} // End namespace WaveCopy.
