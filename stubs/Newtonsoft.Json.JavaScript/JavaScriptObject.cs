// Stands in for Json.NET 1.x Newtonsoft.Json.JavaScriptObject (not in any served Newtonsoft.Json):
// a string-keyed dictionary of values, nested objects included, written out by JavaScriptConvert.
using System.Collections.Generic;

namespace Newtonsoft.Json
{
    public class JavaScriptObject : Dictionary<string, object>
    {
    }
}
