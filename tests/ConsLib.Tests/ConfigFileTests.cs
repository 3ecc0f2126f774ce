/*
 * Tests ConfigFile by writing XML configuration files into new temporary folders and loading them
 * inside Run. The tests then check the parsed folders, files, strings, ints and floats, the error
 * text on standard error, and what the getters and setFolderPathByName return. Layout supplies a
 * file shared by several tests. MakeConfigCommandLine supplies the CommandLine whose handlers
 * receive the file's CmdLnArgs entries, which Keep logs in got.
 */
using System;
using System.Globalization;
using System.IO;
using Xunit;

namespace ConsLib.Tests
{
  public partial class ConsLibTests
  {
    /// <summary>
    /// Expected folder paths end in the platform separator, because a folder's fullPath ends with
    /// one even when the XML text or environment variable lacks it.
    /// </summary>
    static string sep = Path.DirectorySeparatorChar.ToString();

    /* A folder "top" at dir, with a sub-folder "sub", a file "data" rooted
     * in "sub", the given folder and file for "env" and "lost", and a string,
     * an empty string, an int and a float.
     */
    static string Layout( string dir, string more )
    {
      // dir comes from NewFolder and already ends in a separator, so "top" needs no root; " Hello
      // " checks trimming, and the self-closed "blank" gives an empty string.
      return "<Config>"
           + " <Folders>"
           + "  <folder id='top' type='dir' info='the top'>" + dir + "</folder>"
           + "  <folder id='sub' rootId='top'>sub</folder>" + more
           + " </Folders>"
           + " <Files><file id='data' rootId='sub'>data.txt</file>"
           + "  <file id='envFile' envVar='CONSLIB_TEST_UNSET'>fallback.txt</file></Files>"
           + " <Strings><string id='greeting' info='hi'> Hello </string><string id='blank'/></Strings>"
           + " <Ints><int id='count'>3</int></Ints>"
           + " <Floats><float id='ratio'>2.5</float></Floats>"
           + "</Config>";
    }

    /* The command line that config-file arguments go to: flags out (content)
     * and v (no content), and an ordered first argument.
     */
    CommandLine MakeConfigCommandLine()
    {
      // "out" takes content and "v" does not, which the CmdLnArgs rows depend on.
      CommandLine cl = new CommandLine( 2, 1, Cns.CmdLnHelpOption.ErrorMessageOnly );
      cl.DefineFlagArg( "out", "file", false, false, true, true, Keep );
      cl.DefineFlagArg( "v", null, false, false, false, true, Keep );
      cl.DefineSimpleArg( false, true, 1, "first", Keep );
      return cl;
    }


    [Fact]
    public void LoadConfigFileReadsFoldersFilesAndValues()
    {
      string dir = NewFolder(), output, error;
      Directory.CreateDirectory( dir + "sub" );
      File.WriteAllText( dir + "sub" + sep + "data.txt", "x" );
      // The value has no trailing separator; the "env" folder is expected to resolve to this value
      // plus a separator, not to its element text "nowhere".
      Environment.SetEnvironmentVariable( "CONSLIB_TEST_DIR", dir + "sub" );
      File.WriteAllText( dir + "app.xml", Layout( dir,
        "<folder id='env' envVar='CONSLIB_TEST_DIR'>nowhere</folder>"
        + "<folder id='lost' rootId='none'>x</folder>" ) );
      ConfigFile cf = new ConfigFile();

      // The nulls mean no default path and no command line; loading still returns true although
      // the unknown rootId of "lost" is reported.
      Assert.True( Run( () => cf.LoadConfigFile( dir + "app.xml", null, null ), out output, out error ) );
      Assert.Equal( dir + "app.xml", cf.cfgFileSpec );

      ConfigPath top = cf.getFolderByName( "top" ), sub = cf.getFolderByName( "sub" );
      // "top" has no rootId, so its fullPath is its text, and lastMod matches the directory's UTC
      // write time.
      Assert.Equal( new object[] { dir, true, Directory.GetLastWriteTimeUtc( dir ), "dir", "the top" },
                    new object[] { top.fullPath, top.exists, top.lastMod, top.type, top.info } );
      Assert.Equal( dir + "sub" + sep, sub.fullPath );
      Assert.True( sub.exists );
      Assert.Equal( dir + "sub" + sep, cf.getFolderByName( "env" ).fullPath );

      ConfigPath data = cf.getFileByName( "data" );
      Assert.Equal( dir + "sub" + sep + "data.txt", data.fullPath );
      Assert.Equal( File.GetLastWriteTimeUtc( data.fullPath ), data.lastMod );
      Assert.True( data.exists );
      // No test sets CONSLIB_TEST_UNSET, so the element text alone becomes the path, with no root
      // before it.
      Assert.Equal( "fallback.txt", cf.getFileByName( "envFile" ).fullPath );

      // An unknown rootId is reported and loading goes on:
      Assert.Contains( "Could not find the root folder with id=\"none\"", error );
      // A folder whose root is missing keeps a null fullPath and exists false rather than failing
      // the load.
      Assert.Null( cf.getFolderByName( "lost" ).fullPath );
      Assert.False( cf.getFolderByName( "lost" ).exists );
    }


    /// <summary>
    /// Item numbers in the messages are zero-based, and id=' ' counts as no ID. 3000000000 exceeds
    /// int.MaxValue (2147483647), so it does not parse. "&lt;Config&gt;&lt;Strings&gt;" is unclosed
    /// XML, so loading fails with a message naming the file.
    /// </summary>
    [Theory]
    [InlineData( null, "Cannot find the specified XML configuration file" )]
    [InlineData( "<Config><Strings>", "Cannot load the specified XML configuration file ('app.xml');" )]
    [InlineData( "<c><Folders><folder>x</folder></Folders></c>", "No ID found for folder #0." )]
    [InlineData( "<c><Files><file id=' '>x</file></Files></c>", "No ID found for file #0." )]
    [InlineData( "<c><Strings><string>x</string></Strings></c>", "string #0 has no ID" )]
    [InlineData( "<c><Ints><int>1</int></Ints></c>", "Int #0 has no ID" )]
    [InlineData( "<c><Floats><float>1</float></Floats></c>", "Float #0 has no ID" )]
    [InlineData( "<c><Folders><folder id='a'/><folder id='a'/></Folders></c>", "folder id='a' is used more than once" )]
    [InlineData( "<c><Files><file id='a'/><file id='a'/></Files></c>", "file id='a' is used more than once" )]
    [InlineData( "<c><Strings><string id='a'/><string id='a'/></Strings></c>", "string id='a' is used more than once" )]
    [InlineData( "<c><Ints><int id='a'/><int id='a'/></Ints></c>", "int id='a' is used more than once" )]
    [InlineData( "<c><Floats><float id='a'/><float id='a'/></Floats></c>", "float id='a' is used more than once" )]
    [InlineData( "<c><Ints><int id='n'>3000000000</int></Ints></c>", "Int #0 was not parsable" )]
    [InlineData( "<c><Floats><float id='f'>x</float></Floats></c>", "Float with id='f' was not parsable" )]
    public void LoadConfigFileReportsABadFile( string xml, string message )
    {
      // A null row writes no file, so app.xml is looked for in an empty folder.
      string dir = xml == null ? NewFolder() : WriteConfig( xml ), output, error;

      Assert.False( Run( () => new ConfigFile().LoadConfigFile( dir + "app.xml", null, null ),
                         out output, out error ) );
      Assert.Contains( message, error );
    }


    [Fact]
    public void ConfigFileArgumentsFillWhatTheCommandLineLeftOut()
    {
      // OUT is accepted although its case differs from "out"; an unknown flag would make loading
      // fail.
      string dir = WriteConfig( "<c><CmdLnArgs><cmdArg flag='OUT'>cfg.txt</cmdArg><cmdArg flag='v'/>"
                                + "<cmdArg order='0'>one</cmdArg></CmdLnArgs></c>" ), output, error;
      CommandLine cl = MakeConfigCommandLine();
      string[] args = { "/out:cmd.txt" };

      // ParseArgs runs first so the command line's out is known when the file is read; && skips
      // loading if parsing fails.
      Assert.True( Run( () => cl.ParseArgs( ref args )
                              && new ConfigFile().LoadConfigFile( dir + "app.xml", null, cl ),
                        out output, out error ) );
      // cfg.txt never reaches a handler because out came from the command line; the file supplies
      // v and first, in file order, after it.
      Assert.Equal( new[] { "out=cmd.txt", "v=", "first=one" }, got );
    }


    /// <summary>
    /// The rows are: an undefined flag, an empty flag name, a content-taking flag with none, a
    /// non-numeric order, an order matching no simple argument, and content "bad", which Keep
    /// refuses.
    /// </summary>
    [Theory]
    [InlineData( "<cmdArg flag='x'>a</cmdArg>", "Unrecognized flag argument in config file: /x." )]
    [InlineData( "<cmdArg flag=''>a</cmdArg>", "empty 'flag' attribute" )]
    [InlineData( "<cmdArg flag='out'/>", "A /out command-line argument in the config file is missing required content." )]
    [InlineData( "<cmdArg order='one'>a</cmdArg>", "invalid content in the config file (order=\"one\")" )]
    [InlineData( "<cmdArg order='5'>a</cmdArg>", "Could not identify this command-line argument in the config-file: 'a'." )]
    [InlineData( "<cmdArg flag='out'>bad</cmdArg>", "Handler failed for the config-file /out with content: 'bad'." )]
    [InlineData( "<cmdArg>bad</cmdArg>", "Handler failed for the config-file command-line argument: 'bad'." )]
    public void ConfigFileArgumentsReportTheirErrors( string cmdArg, string message )
    {
      string dir = WriteConfig( "<c><CmdLnArgs>" + cmdArg + "</CmdLnArgs></c>" ), output, error;

      Assert.False( Run( () => new ConfigFile().LoadConfigFile( dir + "app.xml", null, MakeConfigCommandLine() ),
                         out output, out error ) );
      Assert.Contains( message, error );
    }


    [Fact]
    public void GettersGiveTheValueOrTheDefault()
    {
      string dir = NewFolder(), output, error;
      File.WriteAllText( dir + "app.xml", Layout( dir, "" ) );
      ConfigFile cf = new ConfigFile();
      int i;
      double d;

      // Before any load, getIntByName fails and getStringByName gives the default.
      Assert.False( cf.getIntByName( "count", out i ) );
      Assert.Equal( "d", cf.getStringByName( "greeting", "d" ) );

      // Loaded where the culture's decimal separator is ',', the file's "2.5" is still 2.5:
      CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
      // In this culture "2.5" would not read as 2.5, so getting 2.5 after loading shows the float
      // is not parsed with the current culture; the finally restores the culture for later tests.
      comma.NumberFormat.NumberDecimalSeparator = ",";
      comma.NumberFormat.NumberGroupSeparator = ".";
      CultureInfo.CurrentCulture = comma;
      try {
        Assert.True( Run( () => cf.LoadConfigFile( dir + "app.xml", null, null ), out output, out error ) );
      } finally { CultureInfo.CurrentCulture = culture; }

      Assert.Equal( "Hello", cf.getStringByName( "greeting", "d" ) );
      // An empty element gives the default, as an unknown id does.
      Assert.Equal( "d", cf.getStringByName( "blank", "d" ) );
      Assert.Equal( "d", cf.getStringByName( "none", "d" ) );
      Assert.True( cf.getIntByName( "count", out i ) );
      Assert.Equal( 3, i );
      // A missing int returns false and sets int.MinValue; a missing float returns false and sets
      // NaN.
      Assert.False( cf.getIntByName( "none", out i ) );
      Assert.Equal( int.MinValue, i );
      Assert.True( cf.getFloatByName( "ratio", out d ) );
      Assert.Equal( 2.5, d );
      Assert.False( cf.getFloatByName( "none", out d ) );
      Assert.True( double.IsNaN( d ) );
      // The path getters fall back to the default, while getFolderByName and getFileByName give
      // null for an unknown id.
      Assert.Equal( dir, cf.getFullPathByName( "top", "d" ) );
      Assert.Equal( "d", cf.getFullPathByName( "none", "d" ) );
      Assert.Null( cf.getFolderByName( "none" ) );
      Assert.Equal( dir + "sub" + sep + "data.txt", cf.getFilePathByName( "data", "d" ) );
      Assert.Equal( "d", cf.getFilePathByName( "none", "d" ) );
      Assert.Null( cf.getFileByName( "none" ) );
    }


    [Fact]
    public void SetFolderPathByNameRepointsTheFolderAndWhatIsRootedInIt()
    {
      // "top" first points at root+"a", which is never created, so it loads as missing.
      string root = NewFolder(), b = root + "b" + sep, output, error;
      Directory.CreateDirectory( b + "sub" );
      File.WriteAllText( root + "app.xml",
        "<c><Folders><folder id='top'>" + root + "a</folder><folder id='sub' rootId='top'>sub</folder></Folders>"
        + "<Files><file id='data' rootId='top'>data.txt</file></Files></c>" );
      File.WriteAllText( b + "data.txt", "x" );
      ConfigFile cf = new ConfigFile();
      Assert.True( Run( () => cf.LoadConfigFile( root + "app.xml", null, null ), out output, out error ) );
      ConfigPath top = cf.getFolderByName( "top" ), sub = cf.getFolderByName( "sub" ),
                 data = cf.getFileByName( "data" );
      Assert.False( top.exists );

      // The objects fetched before this call are read after it, so the existing ConfigPath entries
      // are updated in place. The new path gets a separator, and the folder and file rooted in
      // "top" get new fullPath, exists and lastMod values.
      Assert.True( cf.setFolderPathByName( "top", root + "b" ) );
      Assert.Equal( new object[] { b, b, true, Directory.GetLastWriteTimeUtc( b ) },
                    new object[] { top.path, top.fullPath, top.exists, top.lastMod } );
      Assert.Equal( new object[] { b + "sub" + sep, true }, new object[] { sub.fullPath, sub.exists } );
      Assert.Equal( new object[] { b + "data.txt", true, File.GetLastWriteTimeUtc( b + "data.txt" ) },
                    new object[] { data.fullPath, data.exists, data.lastMod } );

      // A null path keeps the folder's path and recomputes what is rooted in it:
      Assert.True( cf.setFolderPathByName( "top", null ) );
      Assert.Equal( new object[] { b, b, b + "sub" + sep, b + "data.txt" },
                    new object[] { top.path, top.fullPath, sub.fullPath, data.fullPath } );
      Assert.False( cf.setFolderPathByName( "none", root ) );
    }


    [Fact]
    public void ClearEmptiesTheListsAndLoadingFillsThemAgain()
    {
      string dir = NewFolder(), output, error;
      File.WriteAllText( dir + "app.xml", Layout( dir, "" ) );
      ConfigFile cf = new ConfigFile();

      Assert.True( Run( () => cf.LoadConfigFile( "app.xml", dir, null ), out output, out error ) );
      cf.Clear();
      Assert.Equal( new[] { 0, 0, 0, 0, 0 }, new[] { cf.folderList.Count, cf.fileList.Count,
                    cf.stringList.Count, cf.intList.Count, cf.floatList.Count } );

      // With no name given, Cns.defaultConfigName is looked for in the default path:
      Cns.defaultConfigName = "app.xml";
      // defaultConfigName is static, so finally restores its initial "config.xml" for later tests.
      try {
        Assert.True( Run( () => cf.LoadConfigFile( null, dir, null ), out output, out error ) );
      } finally { Cns.defaultConfigName = "config.xml"; }
      Assert.Equal( dir + "app.xml", cf.cfgFileSpec );
      // Layout with nothing extra gives two folders, two files, two strings (including the empty
      // blank), one int and one float.
      Assert.Equal( new[] { 2, 2, 2, 1, 1 }, new[] { cf.folderList.Count, cf.fileList.Count,
                    cf.stringList.Count, cf.intList.Count, cf.floatList.Count } );
    }
  }
}
