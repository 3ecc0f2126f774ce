using System;

namespace ConsLib
{
  /* CLASS <ConfigPath>
   * A folder or file defined in the configuration file.
   */
  public class ConfigPath
  {
    public string   id;        // The id= attribute
    public string   rootId;    // The id of the folder this path is relative to, if any
    public string   envVar;    // The environment variable that gives the path, if any
    public string   path;      // The path as given (a folder's ends with a separator)
    public string   fullPath;  // The path with its root folders put before it
    public string   type;      // The type= attribute
    public string   info;      // The info= attribute
    public bool     exists;    // Does fullPath exist?
    public DateTime lastMod;   // Last write time (UTC) of fullPath, or DateTime.MinValue
  }


  /* CLASS <ConfigString>
   * A string defined in the configuration file.
   */
  public class ConfigString
  {
    public string id;          // The id= attribute
    public string type;        // The type= attribute
    public string info;        // The info= attribute
    public string value;       // The trimmed text of the element
  }


  /* CLASS <ConfigInt>
   * An integer defined in the configuration file.
   */
  public class ConfigInt
  {
    public string id;          // The id= attribute
    public string type;        // The type= attribute
    public string info;        // The info= attribute
    public int    value;       // The parsed text of the element
  }


  /* CLASS <ConfigFloat>
   * A floating-point number defined in the configuration file.
   */
  public class ConfigFloat
  {
    public string id;          // The id= attribute
    public string type;        // The type= attribute
    public string info;        // The info= attribute
    public double value;       // The parsed text of the element
  }
}
