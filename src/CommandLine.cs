using System.Xml;
using System.Text;
using System;

namespace ConsLib
{
  /* CLASS <CommandLineFlagArg>
   * This class lets the main program define what command-ln switches can be found
   * at startup, and delegates a handler to look for each switch defined.
   */
  public class CommandLineFlagArg
  {
    // These handlers return true if successful:
    public delegate bool flagArgFunc( CommandLineFlagArg flagDef );


    public string      flag;             // A string beginning with a forward
                                         // slash and described as an argument
                                         // following the flag on the
                                         // command-line
    public string      argDescription;   // The description of the content
                                         // (e.g. "filename")
    public string      argContent;       // The content found, if found
    public bool        required;         // Can it be omitted?
    public bool        caseSens;         // Only match if case matches
    public bool        hasContent;       // Is content described in argDescription expected in both yes and no content instances of the flag).
    public bool        onlyOne;          // Is the /flag argument allowed more than once?
    public bool        presentInCmdLn;   // Was the flag found on the command-line?
    public bool        presentInCfgFile; // Was the flag found in the config file?
    public flagArgFunc handler=null;     // Delegate to verify flag exists

    public CommandLineFlagArg( string flagStr, string description,
                               bool isRequired, bool isCaseSensitive,
                               bool mustHaveContent, bool onlyOneAllowed,
                               flagArgFunc argHandler )
    {
      presentInCmdLn=false;
      presentInCfgFile=false;
      // Case-insensitive flags are stored in lower case, so matching compares the lowered input
      // against this field.
      flag = isCaseSensitive ? flagStr : flagStr.ToLower();
      argDescription      = description;
      required            = isRequired;
      caseSens            = isCaseSensitive;
      hasContent          = mustHaveContent;
      onlyOne             = onlyOneAllowed;
      handler             = argHandler;
    }

  } // class CommandLineFlagArg


  /* CLASS <CommandLineArg>
   * This class lets the main program define what command-ln switches can be
   * found at startup, and delegates a handler to look for each switch defined.
   */
  public class CommandLineArg
  {
    // These handlers return true if successful:
    public delegate bool cmdLineArgFunc( CommandLineArg argDef );


    public bool        presentInCmdLn;    // Was this arg describing this type
                                          // present on the command-line?
    public bool        required;          // Can it be omitted from the command-line?
    public bool        onlyOne;           // Is only one such argument allowed?
    public bool        ordered;           // If true, it is an ordered argument.
    public bool        foundOnCmdLn;      // Set during appropriate command ln arg handler if this was the argument
    public bool        presentInCfgFile;  // Was this argument found in the config file?
    public int         order;             // (0-based) ordinal for ordered args

    public string      argDescription;    // The description of the content (e.g. "filename")
    public string      argContent;        // The content found, if found
    public cmdLineArgFunc handler=null;   // Delegate to verify argument ln arg exists

    public CommandLineArg( bool isRequired, bool onlyOneAllowed, int oneBasedOrder,
                           string description, cmdLineArgFunc argHandler )
    {
      this.presentInCmdLn = false;
      this.required       = isRequired;
      this.onlyOne        = onlyOneAllowed;
      this.foundOnCmdLn   = false;
      this.presentInCfgFile = false;
      // A order of zero or less makes the argument unordered, and it then matches any position. 1
      // becomes stored order 0.
      if ( oneBasedOrder>0 ) {
        ordered = true;
        order   = oneBasedOrder-1;
      } else {
        ordered = false;
        order   = 0;
      }
      argDescription      = description;
      this.handler        = argHandler;
    }
  } // class CommandLineArg


  /* CLASS <CommandLine>
   * This class contains methods for defining command-line arguments and
   * for parsing them from the console.
   * Uses a forward-slash, '/,' (or a '-') prepended to a flag for flag
   * arguments.
   */
  public class CommandLine
  {
    CommandLineArg[]     sArgs;
    CommandLineFlagArg[] fArgs;
    int                  fArgDefCount=0;
    int                  sArgDefCount=0;
    int                  simpleCount;
    Cns.CmdLnHelpOption  helpType=Cns.CmdLnHelpOption.ErrorMessageOnly;


    /**** METHODS ****/

    /* Constructor
     */
    public CommandLine( int numberOfFlagArgs, int numberOfSimpleArgTypes,
                        Cns.CmdLnHelpOption helpOnError )
    {
      helpType = helpOnError;
      // With a count of zero the array stays null; defining a flag or simple argument is then
      // reported as more than it initialized.
      if ( numberOfFlagArgs>0 )
        fArgs = new CommandLineFlagArg[numberOfFlagArgs];
      if ( numberOfSimpleArgTypes>0 )
        sArgs = new CommandLineArg[numberOfSimpleArgTypes];
    }


    /* Define a command-line argument that will be denoted with a /flag (e.g.
     * /v).
     *
     * Make sure the handler function has this signature: (Returns true if
     * successful):
     *   public bool myHandlerName( CommandLineFlagArg flagDef )
     *
     * Parameters
     *    flagStr:             The text portion of the flag to find after the '/'
     *                         character.
     *    description:         The description of the content that follows the flag
     *                         value (e.g. "config-filename," or "Vweight").
     *                         This is mostly to be used by the handler function.
     *    isRequired:          If false, the flag will default to just the handler
     *                         and no content if not given on the command-line.
     *    isCaseSensitive:     If true, the flag must match case in order to match.
     *    mustHaveContent:     If true the flag can never appear w/o content.
     *                         If false, the flag may or may not have content.
     *    onlyOneAllowed:      If true, the flag may appear only once.
     *    argHandler:          The handler to be invoked when the flag is found
     *                         on the command-line.
     */
    public bool DefineFlagArg( string flagStr, string description,
                               bool isRequired, bool isCaseSensitive,
                               bool mustHaveContent, bool onlyOneAllowed,
                               CommandLineFlagArg.flagArgFunc argHandler )
    {
      if ( fArgs==null || fArgDefCount >= fArgs.Length ) {
        Cns.ReportError( "The program tried to define more flag arguments than "
                         + "it initialized." );
        return false;
      }
      fArgs[fArgDefCount] = new CommandLineFlagArg( flagStr,
                                                    description,
                                                    isRequired,
                                                    isCaseSensitive,
                                                    mustHaveContent,
                                                    onlyOneAllowed,
                                                    argHandler );

      fArgDefCount++;
      return true;
    }


    /* Define a command-line argument that has no flag (and possibly an order
     * to interpret it in).
     *
     * Make sure the handler function has this signature: (Returns true if
     * successful):
     *   public bool myHandlerName( CommandLineArg argDef )
     *      bool        required;         // Can it be omitted?
     *      bool        onlyOne;          // Whether only one of this type is
     *                                    // allowed in the command-line
     *      int  oneBasedOrder;           // 1,2,3 ... etc. denoting what number
     *                                    // argument this is (among simple
     *                                    // args)
     *      string      argDescription;   // The description of the content
     *                                    // (e.g. "filename")
     * An example 'simple' argument might look like the following:
     *       --> This will look for a simple (non-flagged) argument, and,
     *       --> where it appears in the command-line, will delegate to
     *       --> SomeObject.simpleArgHandler() to complete the work.
     *    DefineSimpleArg( false, true, 1, "User Config Filename",
     *                     SomeObject.simpleArgHandler );
     */
    public bool DefineSimpleArg( bool isRequired, bool onlyOneAllowed, int oneBasedOrder,
                                 string contentDescription, CommandLineArg.cmdLineArgFunc argHandler )
    {
      if ( sArgs==null || sArgDefCount >= sArgs.Length ) {
        Cns.ReportError( "The program tried to define more simple arguments "
                         + "than it initialized." );
        return false;
      }
      sArgs[sArgDefCount] = new CommandLineArg( isRequired, onlyOneAllowed,
                                                oneBasedOrder,
                                                contentDescription,
                                                argHandler );

      sArgDefCount++;
      return true;
    }


    /* Parses the arguments passed in from Main(), and calls the handlers for
     * each flag/argument the program has set up. After parsing, the arguments
     * found are checked for 'required' command-line arguments that were never
     * passed in.
     * Returns TRUE if the parse was successful. (Parse failures are reported
     * with Cns.ReportCmdLnError().)
     *
     * args may not be null.
     */
    public bool ParseArgs( ref string[] args )
    {
      // Every flag slot must be filled, because the loops below read fArgs[i] fields with no null
      // check.
      if ( fArgs != null && fArgs.Length > fArgDefCount )
      {
        Cns.ReportError("The application did not define all the flag arguments it set up.");
        return false;
      }
      if ( sArgs != null && sArgDefCount < sArgs.Length )
      {
        Cns.ReportError("The application did not define all the simple arguments it set up.");
        return false;
      }
      simpleCount=0;
      for ( int x=0; x<args.Length; x++ )
      {
        int  argNumber = x+1;
        // An empty argument has no first character and is parsed as a simple argument.
        char firstChar = args[x].Length<1 ? '\0' : args[x][0];

        // Every argument is echoed to the console before it is parsed.
        Console.WriteLine("Argument #" + argNumber.ToString() + ": " + args[x]);

        // If the argument starts with a '>', '<' or '|':
        if ( ( firstChar=='>' || firstChar=='<' || firstChar=='|' ) )
        {
          // A bare redirection character on its own makes the next argument, its target, be
          // skipped as well.
          if ( args[x].Length<2 )
            x++;
        }

        // If the arugment is a flag argument (preceeded by a '/' or '-'):
        else if ( firstChar=='/' || firstChar=='-' )
        {
          if ( args[x].Length<2 )
          {
            Cns.ReportCmdLnError("Illegal command-line argument: '"
                                 + args[x] + "'.", helpType);
            return false;
          }
          // parseFlag returns the index of the last argument it used, which is x+1 when the
          // content was taken from the next argument. The loop's x++ then moves past it.
          x = parseFlag( x, args[x], (x+1 < args.Length) ? args[x + 1] : null );
          if ( x < 0 ) {
            // -7 means a help request; any other negative value means the error was already
            // reported.
            if ( x == -7 )
              Cns.ShowCmdLineHelp();
            return false;
          }
        }
        else
        if ( !parseSimpleArg( args[x] ) )
        {
          // this method already reported the error
          return false;
        }
      }

      // Finally, see if any required flag arguments are missing:
      int     missingCount=0;
      StringBuilder missingArgs = new StringBuilder();
      if ( fArgs != null )
        for ( int i=0; i<fArgs.Length; i++ )
          if ( fArgs[i].required && !fArgs[i].presentInCmdLn )
          {
            if ( missingCount>0 ) missingArgs.Append(", ");
            missingCount++;
            missingArgs.Append("Flag argument /");
            missingArgs.Append(fArgs[i].flag);
          }

      if ( sArgs != null )
        for ( int i=0; i<sArgs.Length; i++ )
          if ( sArgs[i].required && !sArgs[i].presentInCmdLn )
          {
            if ( missingCount>0 ) missingArgs.Append(", ");
            missingCount++;
            missingArgs.Append(sArgs[i].argDescription);
            missingArgs.Append(" simple argument");
          }

      if ( missingCount>0 )
      {
        String s = (missingCount < 2) ? "The following required argument was missing:\r\n    " :
          "The following " + missingCount + " required arguments were missing:\r\n    ";
        Cns.ReportCmdLnError(s + missingArgs.ToString(), helpType);
        return false;
      }

      // If it survives this then, success!
      return true;
    }


    /* This is called by ParseArgs() to parse flag-arguments---the ones that are
     * preceeded by a forward slash and then keyword on the console.
     * It is unlikely to be needed by any application.
     * Returns a new value of x, or -1 if a parse error occurs and -7 if help
     * is to be printed.
     */
    private int parseFlag( int x, string arg, string nextArg )
    {
      // When no flags are defined, the whole argument, dash included, is given to the
      // simple-argument parser.
      if ( fArgs==null )
        return parseSimpleArg( arg ) ? x : -1;

      // Extract the text that follows the flag:
      string flag = null;
      string flagContent = null;

      // The flag ends at the first ':' or '=', otherwise at the first space. So "/o:a=b" gives
      // flag "o" with content "a=b", and "/o=C:\x" flag "o" with content "C:\x".
      int idx = arg.IndexOfAny( new char[] { ':', '=' } );
      if ( idx==-1 )
        idx = arg.IndexOf(' ');

      if ( idx==-1 )
        flag = arg.Substring(1);
      else {
        // The post-increment moves idx past the separator, so a trailing separator as in "/o:"
        // leaves the content null.
        flag = arg.Substring( 1, idx++ - 1 );
        if ( arg.Length > idx )
          flagContent = arg.Substring( idx );
      }

      string flagLower = flag.ToLower();


      // Requests for help:
      if ( flagLower == "?" || flagLower == "help" )
        return -7;

      // Look through the fArgs delegates to process recognized flags:
      CommandLineFlagArg flagToMatch = null;
      for ( idx = 0; idx < fArgs.Length; idx++ )
      {
        if ( fArgs[idx].caseSens )
        {
          if ( flag == fArgs[idx].flag )
          {
            flagToMatch = fArgs[idx];
            break;
          }
        }
        else
        {
          if ( flagLower == fArgs[idx].flag )
          {
            flagToMatch = fArgs[idx];
            break;
          }
        }
      }
      if ( flagToMatch == null )  // if no match found
      {
        Cns.ReportCmdLnError("Unrecognized flag argument: '" + arg + "'.", helpType);
        return -1;
      }
      // Only command-line repeats are counted here, because flags are parsed from the command line
      // before the config file.
      if ( flagToMatch.presentInCmdLn && flagToMatch.onlyOne ) {
        Cns.ReportCmdLnError( "More than one '/" + flag +
                              "' flag argument presentInCmdLn (only one " +
                              "allowed).", helpType );
        return -1;
      }
      flagToMatch.presentInCmdLn = true;
      if ( flagToMatch.hasContent )
      {
        // Inline content takes priority; otherwise the next argument is taken as content even when
        // it begins with '/'.
        if ( flagContent == null )
        {
          // search for the text in the next argument:
          if ( nextArg==null ) {
            Cns.ReportCmdLnError( "Could not find the content associated with " +
                                  "the '/" + flag + "' argument.", helpType);
            return -1;
          }

          flagContent = nextArg;
          x++;
        }
        flagToMatch.argContent = flagContent;
      }
      // finally, execute the handler provided:
      if  ( flagToMatch.handler != null &&
            !flagToMatch.handler( flagToMatch ) )
      {
        string content;
        if ( flagContent == null )
          content = " (no content).";
        else
          content = " content: '" + flagContent + "'.";

        Cns.ReportCmdLnError("Handler failed for the /" + flag + content, helpType);
        return -1;
      }
      return x;
    }


    /* This is called by ParseArgs() to parse simple arguments---the ones that
     * do not have flags, matched by an order denoting which simple argument is
     * being communicated by a particular instance of an argument.
     * It is unlikely to be needed by any application.
     */
    private bool parseSimpleArg( string arg )
    {
      if ( sArgs==null ) {
        Cns.ReportCmdLnError( "No information is available to parse argument: " +
                              "'" + arg + "'.", helpType );
        return false;
      }

      // First find the correct argument:
      CommandLineArg simpleArg = null;

      for ( int i=0; i<sArgs.Length; i++ )
        if ( !sArgs[i].ordered || sArgs[i].order == simpleCount ) {
          simpleArg = sArgs[i];
          break;
        }

      if ( simpleArg == null ) {
        Cns.ReportCmdLnError("Could not identify this argument: '" + arg + "'.", helpType);
        return false;
      }
      if ( simpleArg.presentInCmdLn && simpleArg.onlyOne ) {
        Cns.ReportCmdLnError( "More than one '" + simpleArg.argDescription +
                              "' argument present (only one allowed).", helpType);
        return false;
      }
      simpleArg.presentInCmdLn = true;
      simpleArg.argContent = arg;
      if ( simpleArg.handler!=null && !simpleArg.handler( simpleArg ) ) {
        Cns.ReportCmdLnError("Handler failed for the command-line argument: '" + arg + "'.", helpType);
        return false;
      }

      // The count grows only on success, and it sets which ordered definition the next simple
      // argument is matched to.
      simpleCount++;
      return true;
    }


    /* Parses command-line arguments found in the configuration file, relying
     * on functions parseConfigFlagArg() and parseSimpleConfigArg() to fill
     * args and call the appropriate delegates in fArgs and sArgs. Arguments
     * already given on the command-line are not overridden.
     *
     * cmdArgList  A list of XmlNodes with the node field having value 'cmdArg.'
     *             Each XmlNode's text content is taken to be an argument, with
     *             attributes flag and order giving relevant additional info.
     *
     * Returns true if successful, and false otherwise.
     *
     * Version 11 June 2012.
     */
    public bool parseConfigArgs( XmlNodeList cmdArgList )
    {
      // Parse the config-file's command-line arguments:
      for ( int cmdi=0; cmdi<cmdArgList.Count; cmdi++ ) {
        XmlNode      cmdArg = cmdArgList[cmdi];

        XmlAttribute att = cmdArg.Attributes["flag"];

        if ( att != null ) {
          // A flag attribute present but empty still comes here, and is rejected in
          // parseConfigFlagArg.
          if ( !parseConfigFlagArg( att.Value, cmdArg.InnerText ) )
            return false;
        }

        else {
          // Without an order attribute the order is 0, so the first ordered definition is used.
          int order    = 0;
          bool badOrder = false;
          att = cmdArg.Attributes["order"];

          if ( att != null ) {
            string s = att.Value;
            if ( s == null )
              badOrder = true;
            else if ( !int.TryParse( s, out order ) ) {
              Cns.ReportError( "An 'order' attribute appeared with invalid " +
                               "content in the config file (order=\"" + s +
                               "\")." );
              return false;
            }
            // order is 0-based (but flaname,content forms do not need it):
          }

          if ( badOrder ) {
            Cns.ReportError( "An 'order' attribute appeared without any " +
                             "content in the config file." );
            return false;
          }

          if ( !parseSimpleConfigArg( cmdArg.InnerText, order ) )
            return false;
        }
      }

      return true;
    }


    /* Places the flag argument (to the program) from the configuration file
     * into its args list, and invokes its delgate if successful. A flag
     * already given on the command-line is left unchanged.
     *
     * flag     The flag to find in the lists of flags kept in this
     *          CommandLine object.
     * content  The text (in some string) found as the content of the flag in
     *          the configuration file.
     *
     * Returns true if successful, and false otherwise.
     *
     * Version 11 June 2012.
     */
    private bool parseConfigFlagArg( string flag, string content )
    {
      if ( fArgs == null ) {
        Cns.ReportError( "Config file specified a command-line flag argument " +
                         "(/" + flag + "), but no flag arguments are defined." );
        return false;
      }

      if ( flag==null || flag.Length<1 ) {
        Cns.ReportError( "Config file contained a <cmdArg> element with an " +
                         "empty 'flag' attribute" );
        return false;
      }

      CommandLineFlagArg flagToMatch = null;
      string flagLower = flag.ToLower();

      // Find the index in fArgs of the flag given:
      int idx = 0;
      for ( ; idx<fArgs.Length; idx++ ) {
        flagToMatch = fArgs[idx];

        if ( flagToMatch.caseSens ) {
          if ( flag == flagToMatch.flag )
            break;
        } else if ( flagLower == flagToMatch.flag )
          break;
      }

      // Make sure a match was found:
      if ( idx >= fArgs.Length ) {
        Cns.ReportError( "Unrecognized flag argument in config file: /" + flag +
                          "." );
        return false;
      }

      // The command line wins: a flag already given there is skipped, including its handler, and
      // this is not an error.
      if ( flagToMatch.presentInCmdLn ) return true;

      // Record this flag's status:
      flagToMatch.presentInCfgFile = true;

      // Record the text (if any) as the flag's content:
      if ( flagToMatch.hasContent ) {
        if ( content==null || content.Length<1 ) {
          Cns.ReportError( "A /" + flag + " command-line argument in the " +
                           "config file is missing required content." );
          return false;
        }

        flagToMatch.argContent = content;
      }

      // Finally, execute the handler provided:
      if ( flagToMatch.handler!=null && !flagToMatch.handler( flagToMatch ) )
      {
        string cont = content==null ? " (with no content)." : " with content: " +
                                      "'" + content + "'.";

        Cns.ReportError( "Handler failed for the config-file /" + flag + cont );
        return false;
      }

      return true;
    }


    /* Places the simple argument argument (to the program) from the
     * configuration file into its args list, and invokes its delgate if
     * successful.
     *
     * arg      The text found as the argument in the configuration file.
     * order    The 0-based order of the argument (used for ordered
     *          arguments).
     *
     * Returns true if successful, and false otherwise.
     *
     * Version 11 June 2012.
     */
    private bool parseSimpleConfigArg( string arg, int order )
    {
      if ( sArgs == null ) {
        Cns.ReportError( "No information is available to parse config-file " +
                         "simple command-line argument: '" + arg + "'." );
        return false;
      }

      // First find the correct argument:
      CommandLineArg simpleArg = null;
      int     idx       = 0;

      for ( ; idx<sArgs.Length; idx++ ) {
        simpleArg = sArgs[idx];

        if ( simpleArg.ordered && simpleArg.order!=order ) continue;

        break;
      }

      if ( idx >= sArgs.Length ) {
        Cns.ReportError( "Could not identify this command-line argument in " +
                         "the config-file: '" + arg + "'." );
        return false;
      }

      // A command-line value wins only for onlyOne arguments; otherwise the config value is
      // applied as well and its handler runs again.
      if ( simpleArg.presentInCmdLn && simpleArg.onlyOne ) return true;

      simpleArg.presentInCfgFile = true;

      simpleArg.argContent      = arg;

      if ( simpleArg.handler != null && !simpleArg.handler( simpleArg ) ) {
        Cns.ReportError( "Handler failed for the config-file command-line " +
                         "argument: '" + arg + "'." );
        return false;
      }

      return true;
    }
  } // class CommandLine
} // namespace ConsLib
