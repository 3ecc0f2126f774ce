using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The tests redirect Console and set static fields of Cns, so none run in parallel.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace ConsLib.Tests
{
  public partial class ConsLibTests
  {
    List<string> got = new List<string>();   // What the handlers were given

    bool Keep( CommandLineFlagArg f )
    {
      got.Add( f.flag + "=" + f.argContent );
      return f.argContent != "bad";
    }

    bool Keep( CommandLineArg a )
    {
      got.Add( a.argDescription + "=" + a.argContent );
      return a.argContent != "bad";
    }

    /* Runs call with standard output and standard error captured.
     */
    static bool Run( Func<bool> call, out string output, out string error )
    {
      TextWriter oldOut = Console.Out, oldErr = Console.Error;
      StringWriter o = new StringWriter(), e = new StringWriter();
      Console.SetOut( o );
      Console.SetError( e );
      try { return call(); }
      finally {
        Console.SetOut( oldOut );
        Console.SetError( oldErr );
        output = o.ToString();
        error  = e.ToString();
      }
    }

    /* Returns a new empty folder under the temporary folder, ended with a separator.
     */
    static string NewFolder()
    {
      string dir = Path.Combine( Path.GetTempPath(), "conslib-" + Guid.NewGuid().ToString( "N" ) );
      Directory.CreateDirectory( dir );
      return dir + Path.DirectorySeparatorChar;
    }

    /* Writes xml as app.xml into a new folder and returns the folder.
     */
    static string WriteConfig( string xml )
    {
      string dir = NewFolder();
      File.WriteAllText( dir + "app.xml", xml );
      return dir;
    }
  }
}
