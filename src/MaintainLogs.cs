using System.IO;

namespace WaveCopy
{
    /// <summary>
    /// Static helpers for the plain-text logs. AddToLog only appends to a file that already exists,
    /// so CreateLog must run first or every message is silently dropped; the same pair is also used
    /// to write the WaveCopy.INI settings file.
    /// </summary>
    class MaintainLogs
    {

        /// <summary>
        /// This method accepts a string containing a message to be placed within an activity log and the path of the 
        /// file that should have this message submitted.
        /// </summary>
        /// <param name="message">A line of text to be added to an activity log.</param>
        /// <param name="activityLog">The path of the activity log.</param>
        public static void AddToLog(string message, string activityLog)
        {

            // Make sure the file exists before we attempt to write to it.
            if( File.Exists(activityLog) )
            {
                // Append the message to the file.
                using (StreamWriter sw = new StreamWriter(activityLog, true))
                {

                    // Write the message to the file.
                    sw.WriteLine(message);

                }   // End using (StreamWriter sw = new StreamWriter(activityLog, true)).
            
            } // End if( File.Exists(activityLog) ).

        } // End method void AddToLog().




        /// <summary>
        /// This simple little method will create a new, empty log file, replacing any existing one.
        /// </summary>
        /// <param name="activityLog"></param>
        public static void CreateLog(string activityLog)
        {
            // Test to see if the file already exists.
            if (File.Exists(activityLog))
            {
                // Delete the existing file.
                File.Delete(activityLog);

                // Create the new file.
                FileStream stream = File.Create(activityLog);

                // Close the file.
                stream.Close();

            } // End if(File.Exists(activityLog))
            else
            {
                // Create a stream.
                FileStream stream = File.Create(activityLog);

                // Close the stream.
                stream.Close();

            } // End if(File.Exists(activityLog)) else.

        } // End void CreateLog().

    } // End class MaintainLogs.

} // End namespace WaveCopy.
