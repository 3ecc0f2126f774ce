using System;
using System.IO;

namespace ConsLib
{
  /* CLASS <Cns>
   * Console helpers that CommandLine and ConfigFile share: error reports, the
   * program's help, the default configuration-file name, and path and
   * environment-variable helpers.
   */
  public static class Cns
  {
    /* How a command-line error is reported: its message alone, or its message
     * followed by the program's help.
     */
    public enum CmdLnHelpOption { ErrorMessageOnly, ErrorMessageAndHelp }


    public static string defaultConfigName = "config.xml"; // Loaded when no name is given
    public static string helpText;                          // The program's help, set by the program


    /* Writes the program's help (helpText) to standard output.
     */
    public static void ShowCmdLineHelp()
    {
      Console.WriteLine( helpText );
    }


    /* Writes an error message to standard error.
     *
     * message  The text of the error.
     */
    public static void ReportError( string message )
    {
      Console.Error.WriteLine( message );
    }


    /* Writes an error message and the message of the exception behind it, on
     * one line, to standard error.
     *
     * message           The text of the error.
     * exceptionMessage  The exception's own message.
     */
    public static void ReportException( string message, string exceptionMessage )
    {
      Console.Error.WriteLine( message + " " + exceptionMessage );
    }


    /* Reports a command-line error and, for ErrorMessageAndHelp, then shows
     * the program's help.
     *
     * message   The text of the error.
     * helpType  Whether the help follows the message.
     */
    public static void ReportCmdLnError( string message, CmdLnHelpOption helpType )
    {
      ReportError( message );
      if ( helpType==CmdLnHelpOption.ErrorMessageAndHelp )
        ShowCmdLineHelp();
    }


    /* Ends a path with the platform's directory separator. Null, an empty
     * path and one that already ends in '\' or '/' stay as they are.
     *
     * path  The path to end.
     */
    public static void endPathWithBackslash( ref string path )
    {
      if ( path==null || path.Length<1 || path.EndsWith( "\\" ) || path.EndsWith( "/" ) )
        return;

      path += Path.DirectorySeparatorChar;
    }


    /* Reads a path from an environment variable.
     *
     * name         The name of the environment variable.
     * defaultPath  The path to return when the variable is unset or empty.
     *
     * Returns the variable's value ended with a separator, or defaultPath.
     */
    public static string getPathEnvironmentVariable( string name, string defaultPath )
    {
      string path = getStringEnvironmentVariable( name, null );

      if ( path==null ) return defaultPath;

      endPathWithBackslash( ref path );
      return path;
    }


    /* Reads a string from an environment variable.
     *
     * name           The name of the environment variable.
     * defaultString  The string to return when the variable is unset or empty.
     *
     * Returns the variable's value as it is, or defaultString.
     */
    public static string getStringEnvironmentVariable( string name, string defaultString )
    {
      string value = Environment.GetEnvironmentVariable( name );

      return ( value==null || value.Length<1 ) ? defaultString : value;
    }
  }
}
