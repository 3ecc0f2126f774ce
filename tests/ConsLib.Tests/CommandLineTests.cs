/*
 * Tests CommandLine by defining flags and simple arguments, parsing sample argument arrays inside
 * Run, and checking three things: the handler log in got, the ParseArgs result, and what reached
 * standard output and standard error. xUnit makes a new class instance for each test, so got
 * starts empty every time.
 */
using Xunit;

namespace ConsLib.Tests
{
  public partial class ConsLibTests
  {
    /* Flags cfg (content, onlyOne), O (case-sensitive, content) and v (no
     * content, onlyOne); a required first argument and an unordered onlyOne
     * rest argument.
     */
    CommandLine MakeCommandLine( Cns.CmdLnHelpOption help )
    {
      // The counts 3 and 2 match the three DefineFlagArg and two DefineSimpleArg calls below;
      // defining past such counts is refused and reported.
      CommandLine cl = new CommandLine( 3, 2, help );
      cl.DefineFlagArg( "cfg", "file", false, false, true, true, Keep );
      cl.DefineFlagArg( "O", "out", false, true, true, false, Keep );
      cl.DefineFlagArg( "v", null, false, false, false, true, Keep );
      cl.DefineSimpleArg( true, true, 1, "first", Keep );
      cl.DefineSimpleArg( false, true, 0, "rest", Keep );
      return cl;
    }

    static bool Parse( CommandLine cl, string[] args, out string output, out string error )
    {
      return Run( () => cl.ParseArgs( ref args ), out output, out error );
    }


    [Fact]
    public void ParseArgsCallsEachHandlerWithItsContent()
    {
      // This covers the accepted forms: a '-' or '/' prefix, cfg matched in any case, and content
      // after ':', after '=', after a space in the same argument, or in the next argument ("/O",
      // "c"). The tokens '>', '<' and '|' and their targets reach no handler.
      string[] args = { "-CFG:a.xml", "one", "/O=b", "/O", "c", "-O d", "> out.txt", "<", "in.txt",
                        "|more", "two", "-v" };
      string output, error;

      Assert.True( Parse( MakeCommandLine( Cns.CmdLnHelpOption.ErrorMessageOnly ), args,
                          out output, out error ) );
      // got keeps command-line order, so "rest=two" comes before "v=", and v, which takes no
      // content, gets an empty one.
      Assert.Equal( new[] { "cfg=a.xml", "first=one", "O=b", "O=c", "O=d", "rest=two", "v=" }, got );
      Assert.Equal( "", error );
    }


    /// <summary>
    /// "/o:z" fails because O is case-sensitive; "three" is a second rest argument; "-v" alone
    /// leaves the required first argument unset; "bad" makes Keep return false.
    /// </summary>
    [Theory]
    [InlineData( "Illegal command-line argument: '/'", "/" )]
    [InlineData( "Unrecognized flag argument: '/o:z'", "one", "/o:z" )]
    [InlineData( "Could not find the content associated with the '/cfg' argument", "one", "/cfg" )]
    [InlineData( "More than one '/v' flag", "one", "-v", "-v" )]
    [InlineData( "More than one 'rest' argument", "one", "two", "three" )]
    [InlineData( "required argument was missing:\r\n    first simple argument", "-v" )]
    [InlineData( "Handler failed for the /cfg content: 'bad'", "/cfg:bad" )]
    [InlineData( "Handler failed for the command-line argument: 'bad'", "bad" )]
    public void ParseArgsReportsEachCommandLineError( string message, params string[] args )
    {
      string output, error;

      Assert.False( Parse( MakeCommandLine( Cns.CmdLnHelpOption.ErrorMessageOnly ), args,
                           out output, out error ) );
      Assert.Contains( message, error );
    }


    [Fact]
    public void HelpIsShownOnRequestAndAfterAnErrorWhenAsked()
    {
      string output, error;
      Cns.helpText = "usage: prog [/cfg file] first";

      // A help request makes ParseArgs return false and puts helpText on standard output, where
      // Cns.ShowCmdLineHelp writes it.
      Assert.False( Parse( MakeCommandLine( Cns.CmdLnHelpOption.ErrorMessageOnly ),
                           new[] { "/?" }, out output, out error ) );
      Assert.Contains( Cns.helpText, output );
      Assert.False( Parse( MakeCommandLine( Cns.CmdLnHelpOption.ErrorMessageOnly ),
                           new[] { "-HELP" }, out output, out error ) );
      Assert.Contains( Cns.helpText, output );

      // ErrorMessageOnly prints just the error; ErrorMessageAndHelp also puts helpText on standard
      // output, while the error stays on standard error.
      Assert.False( Parse( MakeCommandLine( Cns.CmdLnHelpOption.ErrorMessageOnly ),
                           new[] { "/x" }, out output, out error ) );
      Assert.DoesNotContain( Cns.helpText, output );
      Assert.False( Parse( MakeCommandLine( Cns.CmdLnHelpOption.ErrorMessageAndHelp ),
                           new[] { "/x" }, out output, out error ) );
      Assert.Contains( "Unrecognized flag argument: '/x'", error );
      Assert.Contains( Cns.helpText, output );
    }


    [Fact]
    public void DashLedAndEmptyArgumentsAreSimpleAndExtraDefinitionsAreReported()
    {
      string output, error;
      CommandLine cl = new CommandLine( 0, 1, Cns.CmdLnHelpOption.ErrorMessageOnly );

      Assert.True( cl.DefineSimpleArg( false, false, 0, "value", Keep ) );
      // "-5" is not taken as a flag, and the empty string still reaches the handler; value, unlike
      // rest, has its second boolean false and takes both arguments.
      Assert.True( Parse( cl, new[] { "-5", "" }, out output, out error ) );
      Assert.Equal( new[] { "value=-5", "value=" }, got );

      // This CommandLine was sized for zero flags and one simple argument, which "value" already
      // used.
      Assert.False( Run( () => cl.DefineFlagArg( "v", null, false, false, false, false, Keep ),
                         out output, out error ) );
      Assert.Contains( "The program tried to define more flag arguments than it initialized.", error );
      Assert.False( Run( () => cl.DefineSimpleArg( false, false, 0, "more", Keep ),
                         out output, out error ) );
      Assert.Contains( "The program tried to define more simple arguments than it initialized.", error );
    }
  }
}
