using System;
using ConsLib;

namespace ConsLibExample
{
  /* CLASS <Program>
   * ConsLib's short example: parses the command line, loads the config file
   * that /cfg names (its CmdLnArgs fill what the command line left out), and
   * prints what the file defines.
   */
  class Program
  {
    static string cfgName = null;   // The content of /cfg
    static bool   verbose = false;  // Was /v given?
    static string name    = null;   // The simple argument


    /* The handlers of /cfg, /v and the name. Each returns true.
     */
    static bool cfgHandler( CommandLineFlagArg flagDef ) { cfgName = flagDef.argContent; return true; }
    static bool vHandler( CommandLineFlagArg flagDef )   { verbose = true; return true; }
    static bool nameHandler( CommandLineArg argDef )     { name = argDef.argContent; return true; }


    /* Prints a folder or file of the config file: its id, full path and
     * whether it exists.
     */
    static void printPath( string kind, ConfigPath cp )
    {
      Console.WriteLine( kind + " " + cp.id + ": " + cp.fullPath +
                         ( cp.exists ? " (exists)" : " (missing)" ) );
    }


    /* Returns 1 when parsing or loading fails (ConsLib has said why), else 0.
     */
    static int Main( string[] args )
    {
      Cns.helpText = "Usage: Example [/cfg:<config file>] [/v] [name]\n" +
                     "  /cfg  the config file to load (config.xml in the working directory if omitted)\n" +
                     "  /v    also print the config file's path\n" +
                     "  name  whom to greet (the config file may give a default)";

      CommandLine cmdLn = new CommandLine( 2, 1, Cns.CmdLnHelpOption.ErrorMessageAndHelp );
      cmdLn.DefineFlagArg( "cfg", "config file", false, false, true, true, cfgHandler );
      cmdLn.DefineFlagArg( "v", null, false, false, false, true, vHandler );
      cmdLn.DefineSimpleArg( false, true, 1, "name", nameHandler );
      if ( !cmdLn.ParseArgs( ref args ) ) return 1;

      ConfigFile cfg = new ConfigFile();
      if ( !cfg.LoadConfigFile( cfgName, null, cmdLn ) ) return 1;
      if ( verbose ) Console.WriteLine( "Config file: " + cfg.cfgFileSpec );

      printPath( "Folder", cfg.getFolderByName( "root" ) );
      printPath( "Folder", cfg.getFolderByName( "exampleDir" ) );
      printPath( "File", cfg.getFileByName( "program" ) );

      int    times;
      double celsius;
      cfg.getIntByName( "times", out times );
      cfg.getFloatByName( "celsius", out celsius );
      for ( int i=0; i<times; i++ )
        Console.WriteLine( cfg.getStringByName( "greeting", "Hi" ) + ", " + name + "!" );
      Console.WriteLine( "It is " + celsius + " C (" + ( celsius*9/5+32 ) + " F) here." );
      return 0;
    }
  }
}
