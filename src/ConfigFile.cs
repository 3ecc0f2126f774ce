using System;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;

namespace ConsLib
{
  /* class ConfigFile holds information loaded from an XML configuration file.
   */
  public class ConfigFile
  {
    public string                   cfgFileName;
    public string                   cfgFilePath;
    public string                   cfgFileSpec;
    public bool                     configFileLoaded=false;
    public SortedList<string,ConfigPath>   folderList =null;
    public SortedList<string,ConfigPath>   fileList   =null;
    public SortedList<string,ConfigString> stringList =null;
    public SortedList<string,ConfigInt>    intList    =null;
    public SortedList<string,ConfigFloat>  floatList  =null;
    public CommandLine              cmdLn=null;


    public ConfigFile() {}


    /* Clear all loaded data from this configuration file. To re-load the
     * configuration file, just call LoadConfigFile() again.
     */
    public void Clear()
    {
      // Lists are emptied rather than set to null, so a later load adds to the same instances and
      // keeps their comparer.
      if ( folderList  !=null ) folderList. Clear();
      if ( fileList    !=null ) fileList.   Clear();
      if ( stringList  !=null ) stringList. Clear();
      if ( intList     !=null ) intList.    Clear();
      if ( floatList   !=null ) floatList.  Clear();

      return;
    }


    /* Populates the lists in this ConfigFile object based on the configuration
     * file specified by configFileSpec.
     *
     * configFileSpec A string giving the name of the file to read (from either
     *                the local path or the executable's directory), or an
     *                absolute filename including a path specification.
     *                Paths in the configuration file may contain ".." operators
     *                corresponding to Windows file system, or to folders up
     *                defined in the configuration file itself; in the latter
     *                case, a folder depended on may either be defined in the
     *                defaultPath parameter (below) or in the configuration file
     *                (as long as cyclic definintions are not attempted).
     *
     * defaultPath    The path to the configuration file. If configFileSpec
     *                contains a path in it, use that path specification (in this
     *                case, defaultPath is not used). If configFileSpec does not
     *                contain a path, using defaultPath if it is not null.
     *                Finally, if configFileSpec does not contain a path and
     *                defaultPath is null, use the current working directory.
     *
     * cmdLnObject    If non-null (and if there are any CommandLine arguments
     *                mapped in the config file), parse command-line arguments
     *                in the config file using cmdLnObject; don't populate the
     *                cmdLn-related lists if cmdLn is null (e.g. to just read
     *                certain configuration file elements and ignore command
     *                line arguments).
     *
     * Returns true if successful, and false otherwise.
     *
     * Version 11 June 2012.
     */
    public bool LoadConfigFile(string configFileSpec, string defaultPath,
                               CommandLine cmdLnObject)
    {
      cfgFileName = null;
      cfgFilePath = null;
      cfgFileSpec = null;

      // The previous CommandLine is dropped first so that a failed load never leaves the old
      // object attached; it is only attached again once the XML has parsed.
      cmdLn       = null;

      // Get and check the filename and path:
      if ( configFileSpec == null ) {
        cfgFileName = Cns.defaultConfigName;
        cfgFilePath = defaultPath == null ? Environment.CurrentDirectory :
                                            defaultPath;
      } else {
        cfgFileName = Path.GetFileName( configFileSpec );
        cfgFilePath = Path.GetDirectoryName( configFileSpec );
        // GetDirectoryName gives an empty string for a bare name such as "a.xml", which is taken
        // as "no path given", so defaultPath or the working directory is used.
        if ( cfgFilePath == string.Empty )
          cfgFilePath = defaultPath == null ? Environment.CurrentDirectory :
                                              defaultPath;
      }

      // Both branches can leave a path without a trailing separator, so the name is appended only
      // after one is added; "C:\cfg" and "a.xml" give "C:\cfg\a.xml".
      Cns.endPathWithBackslash( ref cfgFilePath );

      cfgFileSpec = cfgFilePath + cfgFileName;

      if ( !File.Exists( cfgFileSpec ) ) {
        Cns.ReportError( "Cannot find the specified XML configuration file ('" +
                         cfgFileSpec + "')." );
        return false;
      }


      // Load and parse the file:
      XmlDocument xd = new XmlDocument();

      // Only XmlException is caught here; other exceptions raised while reading the file reach the
      // caller.
      try { xd.Load( cfgFileSpec ); } catch ( XmlException exc ) {
        Cns.ReportException( "Cannot load the specified XML configuration " +
                             "file ('" + cfgFileName + "');", exc.Message );
        return false;
      }

      // Set before the sections are loaded because loadCmdArgsElement reads this field, not the
      // parameter.
      cmdLn = cmdLnObject;

      // Get (an pointer to) the root element:
      XmlNode  xn = xd.DocumentElement;

      // Do all the work:
      if ( !(   loadFoldersElement( xn.SelectNodes("Folders/folder") )
             && loadFilesElement(   xn.SelectNodes("Files/file")     )
             && loadStringsElement( xn.SelectNodes("Strings/string") )
             && loadIntsElement(    xn.SelectNodes("Ints/int")       )
             && loadFloatsElement(  xn.SelectNodes("Floats/float")   )
             && loadCmdArgsElement( xn.SelectNodes("CmdLnArgs/cmdArg") )   ) )
        return false;

      // Set only after every section has succeeded. Clear() does not reset it.
      configFileLoaded = true;
      return true;
    }


    /* Changes the value of the ConfigPath stored with name 'name' in
     * folderList. Will also modify the fullPath field of this ConfigPath
     * object (if its rootId is listed here or is in the executable's folder),
     * along with the lastMod and exists fields.
     *
     * name            The ID of the folder to look up.
     *
     * newProvidedPath The new path to use for the specified folder (can be
     *                 null). If null, this will not modify the 'path' of the
     *                 folder, just fullPath, lastMod, and exists.
     *
     * Returns true if successful, and false otherwise.
     */
    public bool setFolderPathByName( string name, string newProvidedPath ) {
      // Returns false for an unknown name and does not add a new entry.
      if ( folderList == null ) return false;

      ConfigPath x;

      // Make sure the path actually exists:
      if ( !folderList.TryGetValue( name, out x ) ) return false;

      // Ensure that the relative or absolute for this path has a trailing
      // backslash:
      Cns.endPathWithBackslash( ref newProvidedPath );

      // Set a new local path (if null the folder keeps the path it has):
      if ( newProvidedPath != null ) x.path = newProvidedPath;


      // Determine whether the new relative/local path is rooted to
      // anywhere, or if newProvidedPath is an absolute path:
      if ( x.rootId != null ) {
        // getRootPath recurses through rootId links and reports an error when a root is missing.
        string r = getRootPath( x.rootId );

        if ( r == null ) return false;

        x.fullPath = r + x.path;
      } else x.fullPath = x.path; // Should already end in a backslash.


      // Save the new full path before beginning to use it to update any
      // sub-folder or folder-specifc-file definitions:
      string fullPath = x.fullPath;
      x.exists  = fullPath!=null && Directory.Exists( fullPath );
      x.lastMod = !x.exists ? DateTime.MinValue : Directory.GetLastWriteTimeUtc( fullPath );


      // Update any sub-folder definitions that point to this one as their root:
      for ( int i=0; i<folderList.Values.Count; i++ )
        if ( folderList.Values[i].rootId == name ) {
          x         = folderList.Values[i];
          x.fullPath = fullPath + x.path;
          x.exists   = Directory.Exists( x.fullPath );
          x.lastMod  = !x.exists ? DateTime.MinValue :
                                   Directory.GetLastWriteTimeUtc( x.fullPath );
        }

      // Update also any file definitions that reference this path as their
      // root:
      if ( fileList != null )
        for ( int i=0; i<fileList.Values.Count; i++ )
          if ( fileList.Values[i].rootId == name ) {
            x         = fileList.Values[i];
            x.fullPath = fullPath + x.path;
            x.exists   = File.Exists( x.fullPath );
            x.lastMod  = !x.exists ? DateTime.MinValue :
                                     File.GetLastWriteTimeUtc(x.fullPath);
          }

      return true;
    }


    /* Looks up the name defined in this ConfigFile object in folderList, and
     * returns its path if found; otherwise, returns the specified default path.
     *
     * name        The name of the folder to look up in this ConfigFile's
     *             folderList.
     * defaultPath The path to return if the specified name is not found in the
     *             folderList of this ConfigFile object.
     *
     * Returns the path associated with the specified name; if the name is not
     * defined in folderList, returns the specified default path.
     *
     * Version 11 June 2012.
     */
    public string getFullPathByName( string name, string defaultPath )
    {
      ConfigPath x = null;

      // With folderList null, or name absent, defaultPath is returned; a present entry may still
      // return a null fullPath if its root was not found at load time.
      return ( folderList == null ||
               !folderList.TryGetValue( name, out x ) ) ? defaultPath :
                                                          x.fullPath;
    }


    /* Looks up the ConfigPath with key 'name' in this ConfigFile object, and
     * returns its path if found; otherwise, returns null.
     *
     * name        The name of the folder to search for in folderList.
     *
     * Returns the ConfigPath object with the specified name in this ConfigFile
     * object.
     *
     * Version 11 June 2012.
     */
    public ConfigPath getFolderByName( string name )
    {
      ConfigPath x = null;

      return ( folderList == null ||
               !folderList.TryGetValue( name, out x ) ) ? null : x;
    }


    /* Looks up the ConfigPath with key name in this ConfigFile's fileList, and
     * returns its absolute path if found; otherwise, it returns the specified
     * default path.
     *
     * name        The name of the file to return the absolute path of.
     *
     * defaultPath The path to return if the specified file can't be found.
     *
     * Returns the absolute path and filename associated with the file id
     * 'name' in this ConfigFile's fileList if it is found, and the specified
     * default path otherwise.
     *
     * Version 11 June 2012.
     */
    public string getFilePathByName( string name, string defaultPath )
    {
      ConfigPath x = null;

      return ( fileList == null || !fileList.TryGetValue( name, out x ) ) ?
             defaultPath : x.fullPath;
    }


    /* Looks up the ConfigPath object stored with 'id=' name in this
     * ConfigFile's fileList, and returns it if found; otherwise, returns null.
     *
     * name       The name of the file to return the ConfigPath object for.
     *
     * Returns the ConfigPath object with the specified name.
     *
     * Version 11 June 2012.
     */
    public ConfigPath getFileByName( string name )
    {
      ConfigPath x=null;

      return ( fileList == null || !fileList.TryGetValue( name, out x ) ) ?
             null : x;
    }


    /* Looks up string stored as name in the stringList object of this
     * ConfigFile.
     *
     * name   The name of the string value stored with 'id=<name>' in the
     *        configuration file and wanted by the program.
     *
     * Returns a pointer to the specified string (or its object) if found;
     * defaultString otherwise.
     *
     * Version 11 June 2012.
     */
    public string getStringByName( string name, string defaultString )
    {
      ConfigString x;

      // A stored string that is empty after trimming counts as absent, so defaultString is
      // returned for it as well.
      return ( stringList==null || !stringList.TryGetValue( name, out x ) ||
          x==null || x.value==null || x.value.Length<1 ) ? defaultString :
                                                           x.value;
    }


    /* Looks up integer value stored as name in the intList object of this
     * ConfigFile.
     *
     * name   The name of the int value stored with 'id=<name>' in the
     *        configuration file and wanted by the program.
     * value  The revised value of the requested integer (if found). If the
     *        specified name is not in this ConfigFile object's intList, value
     *        is set to int.MinValue.
     *
     * Returns true if 'value' is revised, and false otherwise. The 'value' is
     * an output parameter only, e.g. if the return value is false, its contents
     * are not used.
     *
     * Version 11 June 2012.
     */
    public bool getIntByName( string name, out int value )
    {
      value = int.MinValue;

      ConfigInt x;

      // A null intList counts as "not found", so value stays int.MinValue and false is returned.
      if ( !(intList==null ? false : intList.TryGetValue( name, out x )) )
        return false;

      value = x.value;

      return true;
    }


    /* Looks up double-precision floating-point value stored as name in the
     * floatList object of this ConfigFile.
     *
     * name   The name of the float value stored with 'id=<name>' in the
     *        configuration file and wanted by the program.
     * value  The revised value of the requested float (if found). If the
     *        specified name is not in this ConfigFile object's floatList, value
     *        is set to NaN.
     *
     * Returns true if 'value' is revised, and false otherwise. The 'value' is
     * an output parameter only, e.g. if the return value is false, its contents
     * are not used.
     *
     * Version 11 June 2012.
     */
    public bool getFloatByName( string name, out double value )
    {
      value = Double.NaN;

      ConfigFloat x;

      // A null floatList counts as "not found", so value stays NaN and false is returned.
      if ( !(floatList==null ? false : floatList.TryGetValue( name, out x )) )
        return false;

      value = x.value;

      return true;
    }


    /* Searches this ConfigFile's folderList for a folder with key 'rootId,' and
     * returns its full path if found.
     *
     * Returns the full path of the searched-for root element if found in
     * folderList; null otherwise. The search is recursive, so root 'a' may be
     * defined as absolute, relative to root 'b,' and root 'b' may be defined as
     * relative to root 'a'---but not circularly (e.g. 'a' cannot be relative to
     * 'b,' and 'b' cannot be relative to 'a')---this results in infinite
     * recursion.
     *
     * Returns a null string if the root is not found.
     *
     * Version 12 June 2012.
     */
    private string getRootPath( string rootId )
    {
      // The lookup uses folderList's CurrentCulture comparer, so how rootIds match follows the
      // current culture.
      int ix = folderList.IndexOfKey( rootId );

      if ( ix < 0 ) {
        Cns.ReportError( "Could not find the root folder with id=\"" + rootId +
                         "\"." );

        return null;
      }

      ConfigPath root = folderList.Values[ix];

      // An unrooted root gives fullPath, or path if fullPath is not yet set, as it may not be
      // during loading. A rooted one concatenates recursively, so "a" = "C:\x\" with "b" rooted in
      // "a" and path "y\" gives "C:\x\y\"; a root missing further up gives null. A cycle never
      // ends and overflows the stack.
      return root.rootId == null ? ( root.fullPath == null ? root.path :
                                                             root.fullPath ) :
                                 ( getRootPath( root.rootId ) is string r ? r + root.path : null );
    }


    /* Gets the content of an XML-file's attribute.
     *
     * xn     The XML-file element with the attribute to read.
     * name   The name/string name of the attribute to search for in xn.
     *
     * Returns the attribute value in a trimmed string, if found in xn, and
     * returns null if the attribute is not there or is empty.
     *
     * Version 11 June 2012.
     */
    private string getAttribute( XmlNode xn, string name )
    {
      XmlAttribute att = xn.Attributes[name];

      if ( att==null ) return null;

      string value = att.Value.Trim();

      // An attribute that is whitespace-only is treated the same as a missing attribute.
      return ( value==null || value.Length<1 ) ? null : value;
    }


    /* Extracts the folders defined in the config file (xml version), and
     * appends them to folderList as ConfigPath objects.
     *
     * folders   The nodes parsed already with 'folder' as their name.
     *
     * Returns true if successful, or false otherwise.
     *
     * Version 11 June 2012
     */
    private bool loadFoldersElement( XmlNodeList folders )
    {
      if ( folders == null ) return true;

      // The list is created only on the first load; later loads add to it, so reloading without
      // Clear() reports a repeated id.
      if ( folderList == null )
        folderList = new SortedList<string,ConfigPath>( folders.Count,
                                                   StringComparer.CurrentCulture );

      for ( int i=0; i<folders.Count; i++ ) {
        XmlNode  xn = folders[i];
        if ( xn == null ) continue;

        string id = getAttribute( xn, idStr );

        if ( id == null ) {
          Cns.ReportError( "No ID found for folder #" + i.ToString() + "." );
          return false;
        }

        // Make sure that none of the folders have the same id (keys):
        if ( folderList.IndexOfKey( id ) >= 0 ) {
          Cns.ReportError( "Configuration-file folder id='" + id + "' is used " +
                         "more than once." );
          return false;
        }

        // Extract the info for this path:
        ConfigPath cp = new ConfigPath();

        cp.id        = id;
        cp.rootId    = getAttribute( xn, rootIdStr );
        cp.envVar    = getAttribute( xn, envVarStr );
        // The inner text is trimmed first; the environment variable then replaces it, with the
        // text passed as a fallback.
        cp.path      = xn.InnerText.Trim();
        if ( cp.path != null ) Cns.endPathWithBackslash( ref cp.path );

        // If an environment variable is named, use it to set the path:
        if ( cp.envVar != null )
          cp.path = Cns.getPathEnvironmentVariable( cp.envVar, cp.path );

        cp.type    = getAttribute( xn, typeStr    );
        cp.info    = getAttribute( xn, infoStr    );

        // Insert the new entry in the folder/path list:
        folderList.Add( id, cp );
      }

      // Deal with all paths rooted in hard-coded folder locations, and set the
      // flags for existence and last modify times of each folder:
      for ( int i=0; i < folderList.Count; i++ ) {
        ConfigPath cp = folderList.Values[i];

        if ( cp.rootId == null )
          cp.fullPath = cp.path;

        else {
          string root = getRootPath( cp.rootId );

          // An unknown root leaves fullPath null and exists false; the error is only reported, and
          // loading goes on.
          cp.fullPath = root==null ? null : (root + cp.path);
        }

        cp.exists  = cp.fullPath!=null && Directory.Exists( cp.fullPath );
        cp.lastMod = !cp.exists ? DateTime.MinValue :
                                  Directory.GetLastWriteTimeUtc( cp.fullPath );
      }

      return true;
    }


    /* Extracts the file paths defined in the config file (xml version), and
     * appends them to fileList as ConfigPath objects.
     *
     * files   The nodes parsed already with 'file' as their name.
     *
     * Returns true if successful, or false otherwise.
     *
     * Version 11 June 2012
     */
    private bool loadFilesElement( XmlNodeList files )
    {
      if ( files == null ) return true;

      if ( fileList == null )
        fileList = new SortedList<string,ConfigPath>( files.Count,
                                                 StringComparer.CurrentCulture );

      for ( int i=0; i<files.Count; i++ ) {
        XmlNode xn = files[i];

        string id = getAttribute( xn, idStr );

        if ( id == null ) {
          Cns.ReportError( "No ID found for file #" + i.ToString() + "." );
          return false;
        }

        // Make sure that none of the files have the same id (keys):
        if ( fileList.IndexOfKey( id ) >= 0 ) {
          Cns.ReportError( "Configuration-file file id='" + id + "' is used " +
                         "more than once." );
          return false;
        }

        // Extract the info for this key-value pair:
        ConfigPath cp = new ConfigPath();

        cp.id   = id;
        // cp.path is still null at this point, so the environment lookup gets no fallback; the
        // inner text is used only when the lookup result is null.
        cp.envVar = getAttribute( xn, envVarStr );
        if ( cp.envVar != null )
          cp.path = Cns.getStringEnvironmentVariable( cp.envVar, cp.path );

        if ( cp.path == null ) cp.path = xn.InnerText.Trim();

        cp.type = getAttribute( xn, typeStr    );
        cp.info = getAttribute( xn, infoStr    );


        // Calculate the fullPath, exist, and lastMod fields of cp:
        cp.rootId = getAttribute( xn, rootIdStr );

        if ( cp.rootId == null )
          cp.fullPath = cp.path;
        else {
          string root = getRootPath( cp.rootId );

          cp.fullPath = root==null ? null : (root + cp.path);
        }

        cp.exists  = cp.fullPath!=null && File.Exists( cp.fullPath );
        cp.lastMod = !cp.exists ? DateTime.MinValue :
                                  File.GetLastWriteTimeUtc( cp.fullPath );


        // Insert the new file entry in the list:
        fileList.Add( id,cp );
      }

      return true;
    }


    /* Extracts the strings defined in the config file (xml version), and
     * appends them to stringList as ConfigString objects.
     *
     * strings   The nodes parsed already with 'string' as their name.
     *
     * Returns true if successful, or false otherwise.
     *
     * Version 11 June 2012
     */
    private bool loadStringsElement( XmlNodeList strings )
    {
      if ( strings == null ) return true;

      if ( stringList == null )
        stringList = new SortedList<string,ConfigString>( strings.Count,
                                                 StringComparer.CurrentCulture );

      for ( int i=0; i<strings.Count; i++ ) {
        XmlNode xn = strings[i];

        string key = getAttribute( xn, idStr );

        if ( key == null ) {
          Cns.ReportError( "Configuration-file string #" + i.ToString() +
                           " has no ID associated with it." );
          return false;
        }

        // Make sure that none of the strings have the same id (keys):
        if ( stringList.IndexOfKey( key ) >= 0 ) {
          Cns.ReportError( "Configuration-file string id='" + key + "' is used " +
                         "more than once." );
          return false;
        }

        // Extract the info for this key-value pair:
        ConfigString cs = new ConfigString();

        cs.id = key;
        cs.type    = getAttribute( xn, typeStr    );
        cs.info    = getAttribute( xn, infoStr    );
        // An empty element gives an empty string here, which getStringByName then treats as
        // absent.
        cs.value   = xn.InnerText==null ? null    : xn.InnerText.Trim();

        // Insert the new file entry in the list:
        stringList.Add( key,cs );
      }

      return true;
    }


    /* Extracts the integers defined in the config file (xml version), and
     * appends them to intList as ConfigInt objects.
     *
     * ints   The nodes parsed already with 'int' as their name.
     *
     * Returns true if successful, or false otherwise.
     *
     * Version 11 June 2012
     */
    private bool loadIntsElement( XmlNodeList ints )
    {
      if ( ints == null ) return true;

      if ( intList == null )
        intList = new SortedList<string,ConfigInt>( ints.Count,
                                                   StringComparer.CurrentCulture );

      for ( int i=0; i<ints.Count; i++ ) {
        XmlNode xn = ints[i];

        string key = getAttribute( xn, idStr );

        if ( key == null ) {
          Cns.ReportError( "Int #" + i.ToString() + " has no ID associated with " +
                         "it." );
          return false;
        }

        // Make sure that none of the ints have the same id (keys):
        if ( intList.IndexOfKey( key ) >= 0 ) {
          Cns.ReportError( "Configuration-file int id='" + key + "' is used " +
                         "more than once." );
          return false;
        }

        // Extract the info for this key-value pair:
        ConfigInt ci = new ConfigInt();

        ci.id = key;
        ci.type    = getAttribute( xn, typeStr    );
        ci.info    = getAttribute( xn, infoStr    );

        string num = xn.InnerText.Trim();

        // An empty element is stored as 0 and not treated as an error. Parsing follows the current
        // culture, and an out-of-range value fails.
        if ( num == null || num.Length<1 ) ci.value = 0;
        else if ( !int.TryParse( num,out ci.value ) ) {
          Cns.ReportError( "Int #" + i.ToString() + " was not parsable as an " +
                           "integer." );
          return false;
        }

        // Insert the new file entry in the list:
        intList.Add( key,ci );
      }

      return true;
    }


    /* Extracts the floats defined in the config file (xml version), and
     * appends them to floatList as ConfigFloat objects.
     *
     * floats   The nodes parsed already with 'float' as their name.
     *
     * Returns true if successful, or false otherwise.
     *
     * Version 11 June 2012
     */
    private bool loadFloatsElement( XmlNodeList floats )
    {
      if ( floats == null ) return true;

      if ( floatList == null )
        floatList = new SortedList<string,ConfigFloat>( floats.Count,
                                                   StringComparer.CurrentCulture );

      for ( int i=0; i<floats.Count; i++ ) {
        XmlNode xn = floats[i];

        string key = getAttribute( xn, idStr );

        if ( key == null ) {
          Cns.ReportError( "Float #" + i.ToString() + " has no ID associated with it." );
          return false;
        }

        // Make sure that none of the floats have the same id (keys):
        if ( floatList.IndexOfKey( key ) >= 0 ) {
          Cns.ReportError( "Configuration-file float id='" + key + "' is used " +
                         "more than once." );
          return false;
        }

        // Extract the info for this key-value pair:
        ConfigFloat cf = new ConfigFloat();

        cf.id = key;
        cf.type    = getAttribute( xn, typeStr    );
        cf.info    = getAttribute( xn, infoStr    );

        string num = xn.InnerText.Trim();

        // An empty element is stored as 0. The file's numbers use '.' as the decimal separator,
        // whatever the culture of the system running the program.
        if ( num == null || num.Length<1 ) cf.value = 0;
        else if ( !double.TryParse( num, NumberStyles.Float | NumberStyles.AllowThousands,
                                    CultureInfo.InvariantCulture, out cf.value ) ) {
          Cns.ReportError( "Float with id='" + key + "' was not parsable as a " +
                         "floating-point number." );
          return false;
        }

        // Insert the new file entry in the list:
        floatList.Add( key,cf );
      }

      return true;
    }


    /* Handles configuration-file command-line arguments in the <CmdLnArgs></>
     * element(s).
     *
     * Returns true if successful, and false otherwise.
     *
     * Version 08 December 2012
     */
    private bool loadCmdArgsElement( XmlNodeList cmdArgList )
    {
      // When no CommandLine was passed in, cmdArg elements are skipped quietly.
      if ( cmdArgList==null || cmdLn==null ) return true;

      return cmdLn.parseConfigArgs( cmdArgList );
    }


    /* Some standard XML-file attribute/element-name strings.
     */
    public static string idStr     = "id";
    public static string rootIdStr = "rootId";
    public static string envVarStr = "envVar";
    public static string typeStr   = "type";
    public static string infoStr   = "info";
  }
}
